/*
 * Declares a paragraph check registered through the CheckMethod attribute. Check, Optimize and
 * GetCheckDetail each return null, and GetValueAndUnit has an empty body, so no paragraph is
 * inspected or changed. The public IndentUnitDic maps the PT and CH unit keys to regular
 * expression patterns. PT matches a hyphen, one to three digits and an optional fraction of one to
 * three digits, such as "-12.5". CH matches a hyphen and one to three digits only, such as "-2",
 * so "-2.5" fails it.
 */
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using CalroVo.AnBiao.Core.Method;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFirstIndentAutoCheckClass : CheckBase
    {
        string fileType;
        string FirstIndentUnit;
        /// <summary>
        /// 首行缩进单位对应字典  
        /// </summary>
        public Dictionary<string, string> IndentUnitDic = new Dictionary<string, string>()
        {
            {FormatUnit.PT,"-[0-9]{1,3}(\\.[0-9]{1,3})?" },
            { FormatUnit.CH,"-[0-9]{1,3}"}
        };


        /// <summary>
        /// 检测
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="stDoc"></param>
        /// <param name="paraObj"></param>
        /// <param name="fInfo"></param>
        /// <param name="layout"></param>
        /// <param name="maxError"></param>
        /// <returns></returns>
        public override CheckMsg Check(string fileName, Document stDoc, object paraObj, FormatInfo fInfo, LayoutCollector layout, int maxError)
        {
            // Every input, including a null paraObj or a zero maxError, yields null rather than a
            // CheckMsg.
            return null;
        }
     
        public override CheckMsg Optimize(Document stDoc, object paraObj, FormatInfo fInfo, LayoutCollector layout, int maxError)
        {
            return null;
        }

        /// <summary>
        /// 获取首行缩进信息
        /// </summary>
        /// <param name="fInfo"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo fInfo)
        {
            return null;
        }

        /// <summary>
        /// 获取检测信息的数值和单位
        /// </summary>
        /// <param name="fInfo"></param>
        public void GetValueAndUnit(FormatInfo fInfo)
        {

            
        }

    }
}
