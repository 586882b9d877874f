using System;

namespace CalroVo.AnBiao.Bizlogic
{
    public class TitleContentMatchedResult
    {
        /// <summary>
        ///原始拆分的位置
        /// </summary>
        public string SourceMatchedItem { get; set; }
        /// <summary>
        /// 匹配上的数据
        /// </summary>
        public string MatchedItem { get; set; }
        /// <summary>
        ///原始拆分的位置
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        ///是否匹配上了？
        /// </summary>
        public bool IsMatched { get; set; }

        /// <summary>
        /// A new instance reads as unmatched: IsMatched is false, Index is 0 and both strings are
        /// null until set.
        /// </summary>
        public  TitleContentMatchedResult() {
        }
    }
}
