/*
 * Nested shape of an index-list reply: the response holds IndexTypeInfo groups, each with a type
 * code, market code and a list of IndexTypeName entries pairing a ListType number with its name.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    public class QueryExponentialListResponse
    {
        public long OptionAttn { get; set; }
        public List<IndexTypeInfo> IndexTypeInfos;
    }
    public class IndexTypeInfo
    {
        public string TypeName { get; set; }
        public string TypeCode { get; set; }
        public string MarketCode { get; set; }
        public List<IndexTypeName> TypeNameLst { get; set; }
    }
    public class IndexTypeName
    {
        public Int32 ListType { get; set; }
        public string TypeName { get; set; }
    }
}
