/*
 * An int Datetime plus two Int64 amounts for each row of Tcp3382Response.Items.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3382ResponseItem
    {
        public int Datetime { get; set; }
        public Int64 BalanceOfFinancing { get; set; }


        public Int64 NetPurchase { get; set; }
    }
}
