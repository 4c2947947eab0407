/*
 * The start and end positions are ints while RecordCount is Int16, and nothing ties RecordCount to
 * ShortLineSpriteLst.Count.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3205Response
    {
        public Int16 Type { get; set; }
        public int StartingPosition { get; set; }
        public int EndPosition { get; set; }
        public Int16 RecordCount { get; set; }
        public List<DAL.Entity.QueryShortLineSpriteItem> ShortLineSpriteLst { get; set; }
    }
}
