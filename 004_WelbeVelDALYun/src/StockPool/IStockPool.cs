/*
 * Declares stock-pool queries for signal and income lists, each with a matching subscription that
 * takes a callback and returns a nullable id. The query methods also pass a count back through a
 * ref parameter.
 */
using WelbeVel.DALYun.Entity;
using WelbeVel.DALYun.YunBase;
using System;
using System.Collections.Generic;

namespace WelbeVel.DALYun.StockPool
{
    public interface IStockPool
    {
        List<ResponseSingalList> QuerySignalList(QuerySingalListRequest request, ref int objcount);

        /// <summary>
        /// This overload also passes a string back through a second ref parameter; the one below
        /// omits it.
        /// </summary>
        List<ResponseIncomeList> QueryIncomeList(QueryIncomeListRequest request, ref int objcount, ref string obj);
        int? SubscribeSingalList(QuerySingalListRequest request, Action<Object> msgMethod);

        List<ResponseIncomeList> QueryIncomeList(QueryIncomeListRequest request, ref int objcount);
        int? SubscribeIncomeList(QueryIncomeListRequest request, Action<Object> msgMethod);
    }
}
