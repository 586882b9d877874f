/*
 * Flags a table of contents whose text includes a comma, whether full-width '，' or ASCII ','. The
 * failing message says the content contains a comma, without tying it to a position. Check gets
 * the text of the first TOC field from GetFieldTOCInfo, treats blank text as a pass, and fails
 * with this check's Guid when either comma appears. Optimize returns a success message carrying
 * the unchanged document. GetCheckDetail reports a disabled check as "" and every other case as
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
    public class TilteContentA0162CheckClass : CheckBase
    {
        private string resultMessage;

        public override CheckMsg Check(string Node, Document doc, object node, FormatInfo fi, LayoutCollector layoutCollector, int tolPage)
        {
            CheckMsg checkMsg = new CheckMsg(DateTime.Now);
            CheckMsg result;
            try
            {
                // The first TOC field's text is fetched once and shared by the emptiness and comma
                // tests.
                string fieldTOCInfo = this.GetFieldTOCInfo(doc);
                // A missing TOC field yields "", and Trim makes spaces or line breaks alone count
                // as empty too, so both cases pass.
                bool flag = fieldTOCInfo.Trim().Length == 0;
                if (flag)
                {
                    checkMsg.Result = "无内容";
                    checkMsg.TheReason = CheckMsg.TheReasonEnum.正确;
                    checkMsg.SuccessFlag = true;
                    checkMsg.Finish();
                    result = checkMsg;
                }
                else
                {
                    // Either comma fails the check. For example, "Scope, 3" and "Scope，3" both
                    // fail, while "Scope 3" passes.
                    bool flag2 = fieldTOCInfo.Contains("，") || fieldTOCInfo.Contains(",");
                    if (flag2)
                    {
                        // The failure is reported as needing confirmation rather than as an error,
                        // and only this branch sets Code to the Guid.
                        checkMsg.Result = "内容包含逗号";
                        checkMsg.TheReason = CheckMsg.TheReasonEnum.格式内置需确认;
                        checkMsg.SuccessFlag = false;
                        this.resultMessage = "内容包含逗号";
                        checkMsg.Code = this.Guid;
                        checkMsg.Finish();
                        result = checkMsg;
                    }
                    else
                    {
                        checkMsg.TheReason = CheckMsg.TheReasonEnum.正确;
                        checkMsg.SuccessFlag = true;
                        checkMsg.Result = "不包含逗号";
                        checkMsg.Finish();
                        result = checkMsg;
                    }
                }
            }
            catch (Exception ex)
            {
                // Field access errors are caught here. The result becomes the exception message
                // and the reason marks the check as failed, while SuccessFlag is not assigned.
                checkMsg.TheReason = CheckMsg.TheReasonEnum.校验失败;
                checkMsg.Result = ex.Message;
                result = checkMsg;
            }
            return result;
        }

        /// <summary>
        /// Walks doc.Range.Fields in order and takes the Result text of the first FieldTOC,
        /// breaking immediately. Any further TOC fields are not examined, and "" is returned when
        /// none exists.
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
            // This calls CheckBase's GetCheckDetail rather than the override declared in this
            // class.
            string checkDetail = (string)base.GetCheckDetail(fi);
            CheckMsg result;
            try
            {
                checkMsg.TheReason = CheckMsg.TheReasonEnum.正确;
                checkMsg.SuccessFlag = true;
                checkMsg.Result = "允许优化";
                // The caller's document object goes back unchanged through TileDoc.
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
        /// Gives "" only when CheckConfigs is present and IsEnable returns false for this Guid. It
        /// gives null when CheckConfigs is null or the check is enabled.
        /// </summary>
        public override object GetCheckDetail(FormatInfo fi)
        {
            bool flag = fi.CheckConfigs != null;
            object result;
            if (flag)
            {
                bool flag2 = !fi.CheckConfigs.IsEnable(this.Guid);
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
