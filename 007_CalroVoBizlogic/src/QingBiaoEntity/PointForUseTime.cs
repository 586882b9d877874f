/*
 * Holds usage statistics for one opened document. Because the dictionary sits in a ThreadLocal,
 * each thread keeps its own string-keyed PointUserInfo entries, and no code here merges them.
 */
using System.Collections.Generic;
using System.Threading;

namespace CalroVo.Bizlogic.QingBiaoEntity
{
    //点使用数据统计
    public class PointForUseTime
    {
        //打开的文档
        public string DocName { get; set; }
        //段落节点个数
        public int ParagraphNodeNum { get; set; }
        /// <summary>
        /// Holds the document's total page count.
        /// </summary>
        public int AllPageNum { get; set; }
        //每个点使用时间和次数线程数据
        public ThreadLocal<Dictionary<string, PointUserInfo>> PointUserDic { get; set; }
    }

    public class PointUserInfo
    {
        public double time { get; set; }//每个点使用时间
        public int cnt { get; set; }//每个点使用次数
    }
}
