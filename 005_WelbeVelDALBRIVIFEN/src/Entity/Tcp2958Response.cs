/*
 * DataCount is stored separately, and nothing ties it to Datas.Count.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp2958Response
    {
        public short  DataCount { get; set; }
        public List<Tcp2958ResponseItem> Datas { get; set; }
    }
}
