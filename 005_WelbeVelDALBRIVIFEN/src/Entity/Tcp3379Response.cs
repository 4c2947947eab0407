/*
 * IndexTypeInfos is a public field, not a property, unlike OptionAttn.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3379Response
    {
        public List<DAL.Entity.IndexTypeInfo> IndexTypeInfos;
        public Int64 OptionAttn { get; set; }
    }
}
