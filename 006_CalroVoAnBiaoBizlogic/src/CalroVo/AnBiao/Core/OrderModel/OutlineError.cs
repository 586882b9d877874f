/*
 * Describes one numbering problem in a document outline and turns it into a Chinese message. It
 * links the node at fault with the node before it, the expected and actual numbers and the page,
 * and ToString picks the message from the node's level and the three flags.
 */
namespace CalroVo.AnBiao.Core.OrderModel
{
    public class OutlineError
    {
        OutlineNode currentNode;
        OutlineNode previousNode;
        string expectedNumber;
        string actualNumber;
        bool isFirstInLevel;
        int errPageNum;

        bool isLack = false;
        bool isNumMatch = false;

        public OutlineNode CurrentNode { get => currentNode; set => currentNode = value; }
        public OutlineNode PreviousNode { get => previousNode; set => previousNode = value; }
        public string ExpectedNumber { get => expectedNumber; set => expectedNumber = value; }
        public string ActualNumber { get => actualNumber; set => actualNumber = value; }
        public bool IsFirstInLevel { get => isFirstInLevel; set => isFirstInLevel = value; }
        public int ErrPageNum { get => errPageNum; set => errPageNum = value; }
        public bool IsLack { get => isLack; set => isLack = value; }
        public bool IsNumMatch { get => isNumMatch; set => isNumMatch = value; }

        public override string ToString()
        {
            // CurrentNode must be set before this runs, or reading Level throws a
            // NullReferenceException. Level 1 ignores every flag.
            switch (CurrentNode.Level)
            {
                case 1:
                    {
                        return "章节标题缺失";
                    }
                case 2:
                    {
                        return IsLack ? "标题缺失" : (IsNumMatch ? "标题时间序号错误（同级之间）" : "标题时间序号错误（不同级之间）");
                    }
                default:
                    {
                        // The flags are tested in order: IsLack, then IsNumMatch, then
                        // IsFirstInLevel. For example, a level-3 node with only IsFirstInLevel
                        // true returns the description of MatchErrorState.SuNum.
                        return IsLack ? "标题缺失" : (IsNumMatch ? "二级目录下缺少三级目录" : (IsFirstInLevel ? EcObject.GetEnumDesc(MatchErrorState.SuNum) : EcObject.GetEnumDesc(MatchErrorState.Num)));
                    }
            }
        }

        string GetLevelStr(int level)
        {
            switch (level)
            {
                case 1: return "章";
                case 2: return "节";
                // For example, level 4 gives "2级目录".
                default: return $"{level - 2}级" + "目录";
            }
        }


    }

    
}
