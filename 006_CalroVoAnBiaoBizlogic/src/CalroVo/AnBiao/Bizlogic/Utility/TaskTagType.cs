/*
 * String tags naming line-spacing kinds (at least, exactly, single, one and a half); each value
 * equals its constant's name.
 */
namespace CalroVo.AnBiao.Bizlogic.Utility
{
    /// <summary>
    /// 任务标签：行距类型
    /// </summary>
    public static class TaskTagType
    {
        public const string LineSpacingAtLeast = "LineSpacingAtLeast";
        public const string LineSpacingExactly = "LineSpacingExactly";
        public const string LineSpacingMultiple1 = "LineSpacingMultiple1";
        public const string LineSpacingMultiple1p5 = "LineSpacingMultiple1p5";
    }
}
