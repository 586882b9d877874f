using System;

namespace CalroVo.Bizlogic.QingBiaoEntity
{
    /// <summary>
    /// This class holds one heading paragraph's numbering check, with its parent and own order
    /// numbers.
    /// </summary>
    public class ErrOrderNumResult
    {
        /// <summary>
        /// 标题级别文本
        /// </summary>
        public string TitleLevelStr { get; set; }
        /// <summary>
        /// 标题级别
        /// </summary>
        public Aspose.Words.OutlineLevel TitleLevel { get; set; }
        /// <summary>
        /// 父级索引
        /// </summary>
        public string ParentOrderNum { get; set; }
        /// <summary>
        /// 本级索引
        /// </summary>
        public string OrderNum { get; set; }
        /// <summary>
        /// 段落文本
        /// </summary>
        public string ParagraphText { get; set; }
        /// <summary>
        /// 正常0 程序计算是否正确
        /// </summary>
        public bool IsRight { get; set; }
        /// <summary>
        /// 是否查看正确
        /// </summary>
        public bool IsChecked { get; set; }
        /// <summary>
        /// 是否插入书签，用于页面跳转
        /// </summary>
        public bool IsInsert { get; set; }
        /// <summary>
        /// 节点索引
        /// </summary>
        public int Index { get; set; }
    }
}
