/*
 * Exposes the inherited UniversalService members through the IStockSHSZ interface and adds no
 * members of its own.
 */
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.StockSHSZ;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.Entity;
using WelbeVel.DAL.BRIVIFEN.Universal;

namespace WelbeVel.DAL.BRIVIFEN.StockSHSZ
{
	public class StockSHSZService : UniversalService, IStockSHSZ
	{

	}
}
