/*
 * Declares a plain holder for a document modification hint, and a FormatInfo subclass that adds no
 * members of its own.
 */
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Resource
{
    /// <summary>
    /// 文档修改提示：描述、页码与修改内容
    /// </summary>
    public class DocMsg
    {
        public string description { get; set; }
        public int pageIndex { get; set; }
        public object docModifyMsg { get; set; }
        public object modifyMsg { get; set; }
    }

    /// <summary>
    /// 目录节点的格式（目录检查时作为回调对象）
    /// </summary>
    public class FmDirectory : FormatInfo
    {
    }
}
