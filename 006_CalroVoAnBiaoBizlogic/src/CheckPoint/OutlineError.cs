/*
 * Holds one numbering error found in an outline and renders it as a Chinese message, choosing
 * between a level-wide message for a wrong first node and a node-specific message with the actual
 * and expected numbers.
 */
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    public class OutlineError
    {
        public OutlineNode CurrentNode { get; set; }
        public OutlineNode PreviousNode { get; set; }
        public string ExpectedNumber { get; set; }
        public string ActualNumber { get; set; }
        public bool IsFirstInLevel { get; set; }
        public int ErrPageNum { get; set; }
        public bool IsLack { get; set; }

        public override string ToString()
        {
            // A first-in-level error reports only the level and page, and a null CurrentNode falls
            // back to level 0.
            if (IsFirstInLevel)
            {
                return $"第{GetLevelName(CurrentNode?.Level ?? 0)}，首个节点序号错误，所在页码：{ErrPageNum}。";
            }
            return $"({CurrentNode?.ProcedureName}-{CurrentNode?.Tender}-{ActualNumber},实际序号：{ActualNumber}，期望序号：{ExpectedNumber})，所在页码：{ErrPageNum}。";
        }

        private string GetLevelName(int level)
        {
            // Converts the zero-based level to a one-based label, so 2 gives "3级标题", and the
            // default arm continues the pattern, so 5 gives "6级标题".
            return level switch
            {
                0 => "1级标题",
                1 => "2级标题",
                2 => "3级标题",
                3 => "4级标题",
                _ => $"{level + 1}级标题"
            };
        }
    }
}
