/*
 * Builds one error-point record from the details of a failed check, always marked as an error.
 */
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 检查日志：把一次不符记为错误点
    /// </summary>
    public class logCheck
    {
        /// <summary>
        /// 生成错误点：文档、检查类型与名称、要求值、实际值、说明、时间、节序号、页码、段落文字与定位文字
        /// </summary>
        public DocErrorPoint logCheckError(string docName, GlobalContext.CheckType checkType, string checkName, string requireValue,
            string actualValue, string description, string checkTime, string sectionIndex, int pageNumber, string text, string locateText)
        {
            // The description fills ErrorMessage, errorMessage and Description alike, and the page
            // number fills PageNum and pageIndex. sectionIndex goes to Position and locateText to
            // OldText. CreateTime is the local clock at the call.
            return new DocErrorPoint
            {
                FileName = docName,
                ErrorType = checkType.ToString(),
                ErrorTitle = checkName,
                DestionationValue = requireValue,
                ErrorSourceValue = actualValue,
                ErrorMessage = description,
                errorMessage = description,
                Description = description,
                Position = sectionIndex,
                PageNum = pageNumber,
                pageIndex = pageNumber,
                text = text,
                OldText = locateText,
                CheckResult = GlobalContext.CheckResult.ERROR,
                CreateTime = System.DateTime.Now
            };
        }
    }
}
