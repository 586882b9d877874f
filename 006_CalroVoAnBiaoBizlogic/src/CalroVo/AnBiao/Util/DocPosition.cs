namespace CalroVo.AnBiao.Util
{
    /// <summary>
    /// 错误在正文中的位置：段落序号与段落中的 Run 序号
    /// </summary>
    public class DocPosition
    {
        public int paragraphIndex { get; set; }
        public int runIndex { get; set; }
    }

    /// <summary>
    /// 错误所在的区域
    /// </summary>
    public enum FLocation
    {
        Body,
        Header,
        Footer
    }

    /// <summary>
    /// 页眉页脚中的错误位置：区域与 Run 范围
    /// </summary>
    public class FPosition
    {
        public FLocation location { get; set; }
        public int startRunIndex { get; set; }
        public int endRunIndex { get; set; }
    }

    /// <summary>
    /// 页脚表格中的一个单元格文字及其位置
    /// </summary>
    public class FooterPositions
    {
        /// <summary>
        /// 单元格文字
        /// </summary>
        public string value { get; set; }
        /// <summary>
        /// 所在段落序号
        /// </summary>
        public int paraindex { get; set; }
        /// <summary>
        /// 起始位置（单元格序号 * 2）
        /// </summary>
        public int cellindex { get; set; }
        /// <summary>
        /// 结束位置
        /// </summary>
        public int endindex { get; set; }
        /// <summary>
        /// 文字是否为空
        /// </summary>
        public bool isEmpty { get; set; }
        /// <summary>
        /// 是否为该段落的最后一个单元格
        /// </summary>
        public bool isLastpara { get; set; }
    }

    /// <summary>
    /// 检查点类信息
    /// </summary>
    public class ClassInfo
    {
        public string className { get; set; }
    }

    /// <summary>
    /// 格式详情的检查结果
    /// </summary>
    public enum CheckResultTypeEnum
    {
        PASSED,
        WARING
    }

    /// <summary>
    /// 任务科目
    /// </summary>
    public static class TaskTypeHelper
    {
        /// <summary>
        /// 二次接续：换幅
        /// </summary>
        public const string SUBJECT_ID_SECOND_CONTINUE_HUANFU = "SECOND_CONTINUE_HUANFU";
        /// <summary>
        /// 二次接续：函复
        /// </summary>
        public const string SUBJECT_ID_SECOND_CONTINUE_HANFU = "SECOND_CONTINUE_HANFU";
        /// <summary>
        /// 二次接续：部门
        /// </summary>
        public const string SUBJECT_ID_SECOND_CONTINUE_BUMEN = "SECOND_CONTINUE_BUMEN";
    }
}
