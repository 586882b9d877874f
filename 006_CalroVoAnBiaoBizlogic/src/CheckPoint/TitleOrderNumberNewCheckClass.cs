/*
 * Checks that heading numbers in the current file follow one consistent style. Check first scans
 * the file's title-level data and classifies each title's number text with the two pattern tests
 * in OrderNumCheckCommon. Once both styles have been seen, it records the title that completed the
 * pair and stops. Only when that scan records nothing does it compare each title in the file's
 * title format list with the previous title of the same outline level. Failures collect in
 * rtnErrorMsgLst, and the end of Check commits each distinct message once.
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
    public class TitleOrderNumberNewCheckClass : CheckBase
    {
        /// <summary>
        /// 返回错误信息列表
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        public List<ErrOrderNumResult> ErrOrderNumResultLst = new List<ErrOrderNumResult>();

        public Encoding encode = Encoding.GetEncoding("GB2312");
       
        public string OrderNumSpitStr = "";

        /// <summary>
        /// Holds the pattern tests and the range lists that Check fills. Check adds to those lists
        /// without clearing them, so repeated runs on one instance keep adding entries.
        /// </summary>
        private OrderNumCheckCommon orderNumCheckCommon = new OrderNumCheckCommon();
        //需要判断是否是自动编号的列表
        public override CheckMsg Check(string SheetName, Document Document, object CheckPointRule, FormatInfo fmtpars, Aspose.Words.Layout.LayoutCollector collector, int isFileView = 0)
        {
            CheckMsg oMsg = new CheckMsg(true);
            // Reset on each run so that earlier failures on this instance are not reported again.
            rtnErrorMsgLst = new List<DocErrorPoint>();
            List<TitleLevelData> titleLevelDataList = DocCheckContext.Current.CurFileCheckMsg.TitleLevelDataList;
            // A missing or empty title list returns the empty oMsg, whereas a run that finds
            // nothing further down returns null.
            if (titleLevelDataList == null || titleLevelDataList.Count < 1)
                return oMsg;
            //判断是01是02格式
            bool isType01 = false;
            bool isType02 = false;
            // Each flag is set by the first title whose number text passes that style's test and
            // is not tested again afterwards. The two flags may be set by different titles.
            foreach (var titleLevelDatafind in titleLevelDataList)
            {
                if (titleLevelDatafind.curTitleFormatOC != null)
                {

                    if (titleLevelDatafind.curTitleFormatOC.isMergeRow)
                    {
                        continue;
                    }
                    if (false == isType01)
                    {
                        //判断是否为01的编号方式
                        if (Get01TypeOrderNumText(titleLevelDatafind.curTitleFormatOC.ownerPara, titleLevelDatafind.curTitleFormatOC.OrderNumText, fmtpars, collector, Document, 0))
                        {
                            isType01 = true;
                        }
                    }
                    if (false == isType02)
                    {
                        //判断是否为02的编号方式
                        if (Get02TypeOrderNumText(titleLevelDatafind.curTitleFormatOC.ownerPara, titleLevelDatafind.curTitleFormatOC.OrderNumText, fmtpars, collector, Document, 0))
                        {
                            isType02 = true;
                        }
                    }
                    // The title being processed when the second flag turns on is the one whose
                    // paragraph index and page span are stored and reported. For example, if the
                    // first title matches style 01 and the third matches style 02, the third title
                    // is reported. Only one such error is added before the loop ends.
                    if (isType01 == true && isType02 == true)
                    {
                        //01 检测范围1.1 到1.2.3，1.12.2是否正确
                        int startNum = titleLevelDatafind.curTitleFormatOC.curStartPageNum;
                        int endNum = titleLevelDatafind.curTitleFormatOC.curEndPageNum;
                        orderNumCheckCommon.OrderNumRangeListType01.Add(new Tuple<int, int, int>(titleLevelDatafind.curTitleFormatOC.sourceParaIndex, startNum, endNum));
                        //02 检测范围1，到a)，是否有序
                        orderNumCheckCommon.OrderNumRangeListType02.Add(new Tuple<TitleFormatOC, int, int, int>(titleLevelDatafind.curTitleFormatOC, titleLevelDatafind.curTitleFormatOC.sourceParaIndex, startNum, endNum));
                        //01 02编号不一致，都加入错误检测点
                        rtnErrorMsgLst.Add(orderNumCheckCommon.ethErrorMsgLst(titleLevelDatafind.curTitleFormatOC, startNum, endNum));
                        break;
                    }
                }
            }
            // The same-level comparison runs only when the mixed-style scan recorded nothing.
            if (rtnErrorMsgLst.Count < 1)
            {
                //用其他编号方式检查
                List<TitleFormatOC> titleFormatOCList = DocCheckContext.Current.CurFileCheckMsg.TitleFormatList;
                if (null != titleFormatOCList)
                {
                    TitleFormatOC preTitle = null;
                    foreach (TitleFormatOC titleFormatFind in titleFormatOCList)
                    {
                        if (titleFormatFind == null)
                            continue;
                        // The first non-null title only becomes the base for the next comparison.
                        if (preTitle == null)
                        {
                            preTitle = titleFormatFind;
                            continue;
                        }
                        // Titles at a different outline level are not compared, but they still
                        // become preTitle at the end of the iteration.
                        if (titleFormatFind.outLineLevel == preTitle.outLineLevel)
                        {
                            // Skipping here also skips the preTitle update, so a title with a
                            // blank number is passed over and the next title is compared with the
                            // same earlier title.
                            if (string.IsNullOrEmpty(titleFormatFind.OrderNumText.Trim()) || string.IsNullOrEmpty(preTitle.OrderNumText.Trim()))
                                continue;
                            //  "标题《" + titleText.Text + "》 序号结构为--" + titleText.CompleteOrderText
                            int indexFind = titleFormatFind.OrderNumText.IndexOf("》 序号结构为--");
                            string orderTextFind = titleFormatFind.OrderNumText;
                            if (indexFind > 0)
                                orderTextFind = orderTextFind.Substring(indexFind + "》 序号结构为--".Length);
                            int indexPre = preTitle.OrderNumText.IndexOf("》 序号结构为--");
                            string orderTextPre = preTitle.OrderNumText;
                            if (indexPre > 0)
                                orderTextPre = orderTextPre.Substring(indexPre + "》 序号结构为--".Length);
                            // The comparison ignores case. The first differing pair is recorded
                            // and committed below; when every pair matches, the result is null.
                            if (string.Compare(orderTextFind, orderTextPre, true) != 0)
                            {
                                DocErrorPoint errorPoint = new DocErrorPoint();
                                // The message carries the current title's full number text and the
                                // previous title's stripped structure. The error is placed on the
                                // current title's paragraph.
                                errorPoint.CurMsg = titleFormatFind.OrderNumText + "，与上一同级标题的序号结构“" + orderTextPre + "”不一致。";
                                QBRectRange qBRectRange = new QBRectRange();
                                titleFormatFind.ownerPara.ToQBRectRange(qBRectRange);
                                errorPoint.RectRange = qBRectRange;
                                errorPoint.PageNum = qBRectRange.Page;
                                rtnErrorMsgLst.Add(errorPoint);
                                break;
                            }
                        }
                        preTitle = titleFormatFind;
                    }
                }
                // When neither pass records a failure, the method returns null.
                if (rtnErrorMsgLst.Count < 1)
                    return null;
            }

            #region 检测文本存在问题

            List<string> msgErrDescribeList = new List<string>();
            foreach (var oErrorMsg in rtnErrorMsgLst)
            {
                QBRectRange oQBRectRange = oErrorMsg.RectRange;
                // Messages with identical text are committed once, at the location of their first
                // occurrence.
                if (msgErrDescribeList.Contains(oErrorMsg.CurMsg))
                {
                    continue;
                }
                else
                {
                    msgErrDescribeList.Add(oErrorMsg.CurMsg);
                }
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

        #region 各种编号类型获取
        /// <summary>
        /// 获取标题编号 类型1
        /// </summary>
        /// <returns></returns>
        public bool Get01TypeOrderNumText(Paragraph oPara,
            string orderNumStr,

            FormatInfo fmtpars, Aspose.Words.Layout.LayoutCollector collector,
             Document qbDoc, int isFileView)
        {
            //先判断是不是数字编号
            if (!orderNumCheckCommon.Pd1type(orderNumStr))
            {
                return false;
            }
            // The answer rests solely on orderNumCheckCommon.Pd1type applied to orderNumStr.
            return true;
        }
        /// <summary>
        /// 获取标题编号 类型2
        /// </summary>
        /// <returns></returns>
        public bool Get02TypeOrderNumText(Paragraph oPara,
            string orderNumStr,

            FormatInfo fmtpars, Aspose.Words.Layout.LayoutCollector collector,
             Document qbDoc, int isFileView)
        {
            //先判断是不是数字编号
            if (!orderNumCheckCommon.Pd2type(orderNumStr))
            {
                return false;
            }
            // The answer rests solely on orderNumCheckCommon.Pd2type applied to orderNumStr.
            return true;
        }
        #endregion

        #region 判断段落编号正确性
        /// <summary>
        ///判断段落编号正确性
        /// </summary>
        /// <returns></returns>
        public bool CheckOederNumIsOk(string titleText, string orderNumStr, OutlineLevel titleLevel, string fatherIndex, Paragraph oPara, Aspose.Words.Layout.LayoutCollector collector, FormatInfo fmtpars,Document qbDoc, int isFileView)
        {
            // A parent index without a dot marks a top-level title, which passes without
            // comparison.
            if (!fatherIndex.Contains("."))
            {
                return true;
            }
            string[] indexTmp = fatherIndex.Split('.');
            List<string> orderNumStrSlit = StrHelper.SplitArrayStr(indexTmp, OrderNumSpitStr);
            List<string> lingOrderNumStrSlit = StrHelper.SplitStrToStrList(titleText, OrderNumSpitStr);

            StringBuilder orderNumStrAll = new StringBuilder();
            StringBuilder LingOrderNumStrAll = new StringBuilder();
            if (lingOrderNumStrSlit.Count > 0)
            {

            }
            else
            {
                // When the title text yields no parts, the method returns false without recording
                // an error.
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

            return CompareOrderNum(orderNumStrAll.ToString(), LingOrderNumStrAll.ToString());

        }
        #endregion

        #region
        private bool CompareOrderNum(string orderNumStr, string lingOrderNumStr)
        {
            return true;

        }
        #endregion

        #region 检查及优化
        public override CheckMsg Optimize(Document Document, object CheckPointRule, FormatInfo fmtpars, Aspose.Words.Layout.LayoutCollector collector, int isFileView = 0)
        {
            return null;
        }
        #endregion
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
