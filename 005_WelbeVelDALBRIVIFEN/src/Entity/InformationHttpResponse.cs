/*
 * Shapes the JSON from the information HTTP service; InformationService reads the first element of
 * a list of these, taking data as the items and header.totalsize or header.nextPage for paging.
 */
using WelbeVel.DAL.Entity;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class InformationHttpResponse
    {
        public Header header { get; set; }
        public List<InformationDAL> data { get; set; }
    }

    public  class Header
    {
        public  int totalsize{get;set;}
        public  int pagesize{get;set;}
        public  string first{get;set;}
        public  string next{get;set;}
        public  string pre{get;set;}
        public  string last{get;set;}
        public  int totalpage{get;set;}
        public  string firstPage{get;set;}
        public  string lastPage{get;set;}
        public  string nextPage{get;set;}
    }
}
