/*
 * Records one problem found in a document: where it is (paragraph, run, page, coordinates or
 * position text), what is wrong, and the expected versus actual value. Each constructor fills a
 * different subset of the many overlapping properties, and several of them copy the same text
 * under different names. Readers therefore cannot assume that one message property is set on every
 * point. Add can follow any constructor to attach the check item, expected value, actual value,
 * text and an extra value.
 */
using System;
using Aspose.Words;
using CalroVo.AnBiao.Bizlogic;
using CalroVo.AnBiao.Bizlogic.CheckPoint.help;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Util;

namespace CalroVo.AnBiao.Core.Model
{
    /// <summary>
    /// 文档中的一个错误点：位置（段落、Run、页码、坐标）、错误描述、应为值与实际值。
    /// </summary>
    public class DocErrorPoint
    {
        #region 属性
        public GlobalContext.CheckResult CheckResult { get; set; }
        public object ClosestPages { get; set; }
        /// <summary>
        /// The timestamp comes from local DateTime.Now when the object is created.
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
        public string CurMsg { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// 应为值
        /// </summary>
        public string DestionationValue { get; set; }
        public int DocID { get; set; }
        public DocumentBase Document { get; set; }
        public string ErrFont { get; set; }
        public string ErrFontsize { get; set; }
        public string ErrLine { get; set; }
        public string ErrMsg { get; set; }
        public string ErrorDescribe { get; set; }
        public int ErrorIndex { get; set; }
        public int ErrorLevel { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorMsg { get; set; }
        public string ErrorOtherValue { get; set; }
        public string ErrorPointReason { get; set; }
        /// <summary>
        /// 实际值
        /// </summary>
        public string ErrorSourceValue { get; set; }
        public string ErrorTitle { get; set; }
        public string ErrorType { get; set; }
        public string FileName { get; set; }
        public string FismErrorDescribe { get; set; }
        public string FismErrorLevel { get; set; }
        public string FismModelCategory { get; set; }
        public bool IsHead { get; set; }
        public int IsProofread { get; set; }
        public ValidateLevel Level { get; set; }
        public string ModelCategory { get; set; }
        public int NodeIndex { get; set; }
        public string OldText { get; set; }
        public int PageNum { get; set; }
        public Paragraph Paragraph { get; set; }
        public int ParagraphIndex { get; set; }
        public int ParagraphPosition { get; set; }
        public string PointLevel { get; set; }
        public string Position { get; set; }
        public int PositionX { get; set; }
        public int PositionY { get; set; }
        public QBRectRange RectRange { get; set; }
        public XYRect RectangleSource { get; set; }
        public string RevisionOpinion { get; set; }
        public string RevisionPerson { get; set; }
        public Run SourceRun { get; set; }
        public Node StartNode { get; set; }
        public string errorMessage { get; set; }
        public DocPosition errorPosition { get; set; }
        public FPosition fPosition { get; set; }
        public int pageIndex { get; set; }
        public int pid { get; set; }
        public string proofreadOpinion { get; set; }
        public string text { get; set; }
        /// <summary>
        /// 检查项（Add 记下）
        /// </summary>
        public string CheckItem { get; set; }
        /// <summary>
        /// 所在应用名称
        /// </summary>
        public string ApplicationName { get; set; }
        /// <summary>
        /// 检查用户
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 文件完整路径
        /// </summary>
        public string FileFullPath { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        public string TaskName { get; set; }
        #endregion

        #region 构造
        /// <summary>
        /// Leaves every property at its default; the caller fills them afterwards through
        /// initializers or Add.
        /// </summary>
        public DocErrorPoint()
        {
        }

        /// <summary>
        /// 以段落定位
        /// </summary>
        public DocErrorPoint(Paragraph paragraph)
        {
            // The paragraph is stored even when null. Document, text and OldText are filled only
            // for a non-null paragraph and otherwise stay null.
            Paragraph = paragraph;
            if (paragraph != null)
            {
                Document = paragraph.Document;
                // Aspose's Paragraph.GetText includes the end-of-paragraph character. text and
                // OldText start out equal, but a later Add replaces text and leaves OldText as it
                // was.
                text = paragraph.GetText();
                OldText = text;
            }
        }

        /// <summary>
        /// 位置描述与错误信息
        /// </summary>
        public DocErrorPoint(string position, string errorMessage)
        {
            // The same message goes into errorMessage, ErrorMessage and ErrorMsg, while ErrMsg and
            // ErrorDescribe stay null.
            Position = position;
            this.errorMessage = errorMessage;
            ErrorMessage = errorMessage;
            ErrorMsg = errorMessage;
        }

        /// <summary>
        /// 文档ID、错误信息、错误类型、位置
        /// </summary>
        public DocErrorPoint(int docId, string errorMessage, string errorType, string position)
        {
            // Unlike the (position, errorMessage) constructor, this one does not set ErrorMsg.
            DocID = docId;
            ErrorMessage = errorMessage;
            this.errorMessage = errorMessage;
            ErrorType = errorType;
            Position = position;
        }

        /// <summary>
        /// 文档ID、错误信息、错误类型、样式、位置、应用、用户、文件
        /// </summary>
        public DocErrorPoint(int docId, string errorMessage, string errorType, string style, string position,
            string applicationName, string userName, string fileFullPath)
            : this(docId, errorMessage, errorType, position)
        {
            // The chained constructor has already set DocID, the messages, the type and the
            // position; here the style argument is stored in Description.
            Description = style;
            ApplicationName = applicationName;
            UserName = userName;
            FileFullPath = fileFullPath;
        }

        /// <summary>
        /// 任务、错误标题、描述、错误类型、应为值、段落文本、页码、位置
        /// </summary>
        public DocErrorPoint(string taskName, string errorTitle, string description, string errorType, string destionationValue,
            string text = null, int pageIndex = 0, string position = null)
        {
            // description fills Description, ErrorMessage and errorMessage. pageIndex fills both
            // pageIndex and PageNum, and text fills both text and OldText. With the defaults, text
            // and Position stay null and the page is 0.
            TaskName = taskName;
            ErrorTitle = errorTitle;
            Description = description;
            ErrorMessage = description;
            errorMessage = description;
            ErrorType = errorType;
            DestionationValue = destionationValue;
            this.text = text;
            OldText = text;
            this.pageIndex = pageIndex;
            PageNum = pageIndex;
            Position = position;
        }
        #endregion

        /// <summary>
        /// 记下检查项、应为值、实际值与文本
        /// </summary>
        public void Add(string checkItem, string destionationValue, string sourceValue, string text, string errorOtherValue)
        {
            // Each call overwrites the values from the previous call, so only the last Add on a
            // point is kept. sourceValue goes into ErrorSourceValue, and OldText keeps its earlier
            // value.
            CheckItem = checkItem;
            DestionationValue = destionationValue;
            ErrorSourceValue = sourceValue;
            this.text = text;
            ErrorOtherValue = errorOtherValue;
        }
    }
}
