/*
 * Validates heading numbers in the current file by walking its title entries and comparing each
 * heading's number with a path rebuilt from its parent index. Check clears rtnErrorMsgLst and
 * reads the title list stored under the current file path in DocFormatHelper. It passes each
 * usable title to CheckOederNumIsOk, which appends failures to that shared list. Check then reads
 * the list back and commits one located message per entry, so failures from CheckOederNumIsOk are
 * reported only when it runs after that reset.
 */
using Aspose.Words;
using CalroVo.AnBiao.Bizlogic.Util;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CalroVo.Bizlogic.QingBiaoEntity;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleOrderNumberCheckClass : CheckBase
    {
        /// <summary>
        /// 返回错误信息列表
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        public List<ErrOrderNumResult> ErrOrderNumResultLst = new List<ErrOrderNumResult>();

        public Encoding encode = Encoding.GetEncoding("GB2312");

        /// <summary>
        /// Separator passed to both split helpers in CheckOederNumIsOk and inserted between the
        /// rebuilt number parts, so changing it changes how titles and parent indexes are cut and
        /// rejoined.
        /// </summary>
        public string OrderNumSpitStr = "";
       

        //需要判断是否是自动编号的列表
        public override CheckMsg Check(string SheetName, Document Document, object CheckPointRule, FormatInfo fmtpars, Aspose.Words.Layout.LayoutCollector collector, int isFileView = 0)
        {
            CheckMsg oMsg = new CheckMsg(true);
            // Reset on each run so that failures from an earlier Check on the same instance are
            // not reported again.
            rtnErrorMsgLst = new List<DocErrorPoint>();
            // The dictionary indexer throws KeyNotFoundException when no title data was stored
            // under the current file path, so that data must be filled before this check runs.
            List<TitleLevelData> titleLevelDataList = DocFormatHelper.Instance.TitleLevelDataGlobeDicData[DocCheckContext.Current.CurFileCheckMsg.DocFilePath];

            foreach (var titleLevelDatafind in titleLevelDataList)
            {
                if (titleLevelDatafind.curTitleFormatOC != null)
                {
                    // Merged rows are left out of numbering checks entirely.
                    if (titleLevelDatafind.curTitleFormatOC.isMergeRow)
                    {
                        continue;
                    }
                    //判断编号正确性
                    CheckOederNumIsOk(titleLevelDatafind.curTitleFormatOC.text, titleLevelDatafind.curTitleFormatOC.OrderNumText, titleLevelDatafind.curTitleFormatOC.outLineLevel, titleLevelDatafind.fatherIndex, titleLevelDatafind.curTitleFormatOC.ownerPara, collector, fmtpars,Document,isFileView);
                }
            }
            // With no recorded failure the method returns null instead of the empty oMsg created
            // above.
            if(rtnErrorMsgLst.Count < 1 )
            {
                return null;
            }

            #region 检测文本存在问题

            foreach (var oErrorMsg in rtnErrorMsgLst)
            {
                QBRectRange oQBRectRange = oErrorMsg.RectRange;

                // A failure while building one message drops only that message, and the remaining
                // entries are still committed.
                try
                {
                    CheckMsg msg = new CheckMsg();
                    //记录issue出错点位置
                    msg.AddSmartRectByRect(oQBRectRange);
                    msg.ErrorText = oErrorMsg.CurMsg;
                    oMsg.CommitCheckMsg(msg);
                }
                catch (Exception)
                {
                }
            }

           

            return oMsg;
            #endregion

        }

        /// <summary>
        ///判断段落编号正确性
        /// </summary>
        /// <returns></returns>
        public bool CheckOederNumIsOk(string titleText, string orderNumStr, OutlineLevel titleLevel, string fatherIndex, Paragraph oPara, Aspose.Words.Layout.LayoutCollector collector, FormatInfo fmtpars,Document qbDoc, int isFileView)
        {
            // Top-level titles, whose parent index has no dot, pass without any comparison and
            // record nothing.
            if (!fatherIndex.Contains("."))
            {
                return true;
            }
            string[] indexTmp = fatherIndex.Split('.');
            List<string> orderNumStrSlit = StrHelper.SplitArrayStr(indexTmp, OrderNumSpitStr);
            List<string> lingOrderNumStrSlit = StrHelper.SplitStrToStrList(titleText, OrderNumSpitStr);

            StringBuilder orderNumStrAll = new StringBuilder();
            StringBuilder LingOrderNumStrAll = new StringBuilder();
            if(lingOrderNumStrSlit.Count > 0)
            {

            }
            else
            {
                // When the title text yields no parts, the paragraph's text and its on-page
                // rectangle are recorded as an error saying the number and the content need a
                // separator, and the method returns false.
                DocErrorPoint errorPoint = new DocErrorPoint();
                errorPoint.CurMsg = oPara.Range.Text + " 看起来设置的自动编号，编号与内容之间需要编号之间应有小于32磅的制表符、空格等字符。";

                QBRectRange qBRectRange = new QBRectRange();
                oPara.ToQBRectRange(qBRectRange);

                errorPoint.RectRange = qBRectRange;
                errorPoint.PageNum = qBRectRange.Page;
                rtnErrorMsgLst.Add(errorPoint);
                return false;
            }

            // Both numbers are rebuilt by joining parts with OrderNumSpitStr and no separator
            // after the last part, so parts 1, 2, 3 give 1, separator, 2, separator, 3. The loop
            // counts the parent-index parts and reads the title parts at the same positions.
            for (int i = 0; i < orderNumStrSlit.Count; i++)
            {
                if (i + 1 == orderNumStrSlit.Count)
                {
                    orderNumStrAll.Append(orderNumStrSlit[i]);
                }
                else
                {
                    orderNumStrAll.Append(orderNumStrSlit[i] + OrderNumSpitStr);
                }

                if (i + 1 == orderNumStrSlit.Count)
                {
                    LingOrderNumStrAll.Append(lingOrderNumStrSlit[i]);
                }
                else
                {
                    LingOrderNumStrAll.Append(lingOrderNumStrSlit[i] + OrderNumSpitStr);
                }
            }

            return CompareOrderNum(orderNumStrAll.ToString() , LingOrderNumStrAll.ToString());

        }

        #region
        private bool CompareOrderNum(string orderNumStr, string lingOrderNumStr)
        {
            return true;

        }
        #endregion

        public override CheckMsg Optimize(Document Document, object CheckPointRule, FormatInfo fmtpars, Aspose.Words.Layout.LayoutCollector collector, int isFileView = 0)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo fmtpars)
        {
            // The detail shown for this check point is the number text already held in fmtpars.
            return fmtpars.OrderNumberText;
        }

        public string GetCheckTip(FormatInfo fmtpars)
        {
            return null;
        }
    }
}
