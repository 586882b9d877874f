/*
 * Reports a document whose table of contents text contains a full-width comma '，'. Check gets the
 * displayed text of the first TOC field from GetFieldTOCInfo and turns it into a CheckMsg. Blank
 * text passes. Text holding the full-width comma fails, with this check's Guid as the code.
 * Anything else passes, and an ASCII ',' is not matched here. Optimize reports success and passes
 * the document back, and GetCheckDetail maps the per-check enable switch to an empty string or
 * null.
 */
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Bizlogic;
using CalroVo.AnBiao.Core.Model;
using System;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Doc", "Doc", "", GlobalContext.CheckType.NONE, false)]
    public class TilteContentA0160CheckClass : CheckBase
    {
        private string resultMessage;

        public override CheckMsg Check(string Node, Document doc, object node, FormatInfo fi, LayoutCollector layoutCollector, int tolPage)
        {
            CheckMsg checkMsg = new CheckMsg(DateTime.Now);
            CheckMsg result;
            try
            {
                // Whitespace-only text counts as empty, so a document without any TOC field also
                // passes with the no-content result.
                if (this.GetFieldTOCInfo(doc).Trim().Length == 0)
                {
                    checkMsg.Result = "无内容";
                    checkMsg.TheReason = CheckMsg.TheReasonEnum.正确;
                    checkMsg.SuccessFlag = true;
                    checkMsg.Finish();
                    result = checkMsg;
                }
                else if (this.GetFieldTOCInfo(doc).Contains("，"))
                {
                    // A found comma is marked as a finding that needs confirmation rather than a
                    // check error, and Code is set only on this failing branch.
                    checkMsg.Result = "内容前包含逗号";
                    checkMsg.TheReason = CheckMsg.TheReasonEnum.格式内置需确认;
                    checkMsg.SuccessFlag = false;
                    this.resultMessage = "内容前包含逗号";
                    checkMsg.Code = this.Guid;
                    checkMsg.Finish();
                    result = checkMsg;
                }
                else
                {
                    // Passing branch: for example, TOC text "Intro, 1" lands here because only the
                    // full-width comma is searched for.
                    checkMsg.TheReason = CheckMsg.TheReasonEnum.正确;
                    checkMsg.SuccessFlag = true;
                    checkMsg.Result = "不包含逗号";
                    checkMsg.Finish();
                    result = checkMsg;
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while reading fields ends up here. Its message becomes the
                // result and the reason marks the check itself as failed, and SuccessFlag is not
                // assigned on this path.
                checkMsg.TheReason = CheckMsg.TheReasonEnum.校验失败;
                checkMsg.Result = ex.Message;
                result = checkMsg;
            }
            return result;
        }

        /// <summary>
        /// Takes the Result text of the first FieldTOC in document order and stops, so later TOC
        /// fields are ignored. With no TOC field it returns "", which Check treats as no content.
        /// </summary>
        public string GetFieldTOCInfo(Document doc)
        {
            string text = "";
            FieldCollection fields = doc.Range.Fields;
            foreach (Field field in fields)
            {
                bool flag2 = field.Type != FieldType.FieldTOC;
                if (!flag2)
                {
                    text = field.Result;
                    break;
                }
            }
            return text;
        }

        public override CheckMsg Optimize(Document doc, object node, FormatInfo fi, LayoutCollector layoutCollector, int tolPage)
        {
            CheckMsg checkMsg = new CheckMsg(DateTime.Now);
            // This calls the CheckBase implementation of GetCheckDetail, not the override defined
            // further down in this class.
            string checkDetail = (string)base.GetCheckDetail(fi);
            CheckMsg result;
            try
            {
                checkMsg.TheReason = CheckMsg.TheReasonEnum.正确;
                checkMsg.SuccessFlag = true;
                checkMsg.Result = "允许优化";
                // The same document object is handed back through TileDoc, and nothing in this
                // method edits it.
                checkMsg.TileDoc = doc;
                checkMsg.Finish();
                result = checkMsg;
            }
            catch (Exception ex)
            {
                checkMsg.TheReason = CheckMsg.TheReasonEnum.校验失败;
                checkMsg.Result = ex.Message;
                result = checkMsg;
            }
            return result;
        }

        /// <summary>
        /// Returns "" only when CheckConfigs exists and reports this Guid as disabled. A null
        /// CheckConfigs or an enabled check both return null.
        /// </summary>
        public override object GetCheckDetail(FormatInfo fi)
        {
            bool flag = fi.CheckConfigs != null;
            string result;
            if (flag)
            {
                bool enable = fi.CheckConfigs.IsEnable(this.Guid);
                bool flag2 = !enable;
                if (flag2)
                {
                    result = "";
                }
                else
                {
                    result = null;
                }
            }
            else
            {
                result = null;
            }
            return result;
        }
    }
}
