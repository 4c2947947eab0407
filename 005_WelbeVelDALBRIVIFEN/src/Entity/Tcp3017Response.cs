/*
 * Holds a stock code, two tip strings and a list of subType106Data rows; the second class in this
 * file describes each row.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3017Response
    {
        public string StkCode { get; set; }
        public string AdTips { get; set; }
        public string AdTipsIOS { get; set; }
        public List<subType106Data> Datas { get; set; }
    }
    /// <summary>
    /// The row type for Datas: int category, time, type and ranking fields, with string type name,
    /// title, content and JumpURL.
    /// </summary>
    public class subType106Data {
        public int Cats { get; set; }
        public int Time { get; set; }
        public int Type { get; set; }
        public string TypeName { get; set; }
        public int ExptType { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string JumpURL { get; set; }
        public int Rank { get; set; }
        public int Total { get; set; }
        public int TopN { get; set; }
    }
}
