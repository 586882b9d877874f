/*
 * Checks the people labels and their values in the first section's primary footer against the
 * footer positions that Tools.GetFooterIndentPosition reports, pairing them in order and stopping
 * at the first label that is missing, extra or in the wrong place. Before comparing, it empties
 * any footer paragraph whose position entry has an endindex of 9 or more, so running the check can
 * change the document. Check keeps each failure in rtnErrorMsgLst and takes the result, the
 * message and the detail from that list.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 页脚人员信息检查规则类
    /// 检查页脚中技术负责人、校审人、设计人等人员栏目是否存在且顺序正确
    /// </summary>
    [CheckMethod(runType: "Doc;Section;Run;TableRun;ShapeRun", layoutType: GlobalContext.CheckType.NONE)]
    public class ContentExistPeopleCheckClass : CheckBase
    {
        /// <summary>
        /// Filled by Check. An empty list is the only case in which Check reports success, and a
        /// non-empty list is returned whole as checkDetail.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// 全文检查内容方法
        /// 检查首节页脚中的人员栏目是否完整且位置正确
        /// </summary>
        /// <param name="checkItemName">检查项名称</param>
        /// <param name="doc">Word文档对象</param>
        /// <param name="param">检查参数</param>
        /// <param name="baseConfig">配置信息</param>
        /// <param name="layoutCollector">布局收集器</param>
        /// <param name="pageNumber">页码</param>
        /// <returns>检查结果消息</returns>
        public override CheckMsg Check(string checkItemName, Document doc, object param, FormatInfo baseConfig, LayoutCollector layoutCollector, int pageNumber)
        {
            DocErrorPoint docpointer = null;

            // Only the primary footer of the first section is examined. CheckFooterContentExist
            // sets docpointer exactly when it returns false, so every entry added below is a real
            // error point.
            bool foot = CheckFooterContentExist(checkItemName, doc.FirstSection.HeadersFooters[HeaderFooterType.FooterPrimary], out docpointer, baseConfig,layoutCollector,doc,pageNumber);

            if (!foot)
            {
                rtnErrorMsgLst.Add(docpointer);
            }
            // A count of zero gives a pass with null detail; any other count gives the failure
            // message with the list as detail.
            return new CheckMsg() { checkResult = rtnErrorMsgLst.Count == 0, msg = rtnErrorMsgLst.Count == 0 ? GlobalContext.Resource("ContentExistPeopleCheckClass_SettingRight") : GlobalContext.Resource("ContentExistPeopleCheckClass_Fale"), checkDetail = rtnErrorMsgLst.Count == 0 ? null : rtnErrorMsgLst };
        }
        /// <summary>
        /// Returns false with rtnErrorMsg set at the first mismatch; otherwise returns true and
        /// leaves rtnErrorMsg null.
        /// </summary>
        public bool CheckFooterContentExist(string checkItemName, HeaderFooter hf, out DocErrorPoint rtnErrorMsg, FormatInfo baseConfig, LayoutCollector layoutCollector,Document document,int pageNumber)
        {
            rtnErrorMsg = null;
            // Entries flagged isEmpty are dropped, so blank positions never take part in the
            // pairing below.
            List<FooterPositions> npp = Tools.GetFooterIndentPosition(hf, layoutCollector,document);
            npp.RemoveAll(f => f.isEmpty);
            string[] strings = { "技术负责人", "校审人:", "设计人:", "打印:" ,"编制人:"};
            bool result = true;
            bool _clear = false;
            // For every entry with an endindex of 9 or more, all child nodes of its footer
            // paragraph are removed. The loop runs backwards over the list but does not remove
            // anything from it.
            for (int  i = npp.Count-1; i >= 0; i--)
            {
                if (npp[i].endindex>=9)
                {
                    hf.Paragraphs[npp[i].paraindex].ChildNodes.Clear();
                    // Once the footer has been edited, the collected layout no longer matches the
                    // document. The collector is therefore cleared and the page layout rebuilt
                    // before positions are read again.
                    layoutCollector.Clear();
                    document.UpdatePageLayout();
                    _clear = true;
                }
            }
            // The positions are re-read, and filtered the same way, only when some paragraph was
            // emptied.
            if (_clear)
            {
                npp.Clear();
                npp = Tools.GetFooterIndentPosition(hf, layoutCollector,document);
                npp.RemoveAll(f => f.isEmpty);
            }
            
            List<FooterPositions> fps = new List<FooterPositions>();

            for (int i = 0; i < hf.Paragraphs.Count; i++)
            {
                // Line breaks are stripped so that only the '\a' separators split the text. A
                // paragraph that yields a single piece has no separator and adds nothing.
                string lineStr = hf.Paragraphs[i].ToString(SaveFormat.Text).Replace("\r", "").Replace("\n", "");

                string[] subStrings = lineStr.Split('\a');
                if (subStrings.Length <= 1)
                {
                    continue;
                }
                for (int j = 0; j < subStrings.Length; j++)
                {
                    // Example: pieces ["设计人:", "A", ""] give the label at j=0 with cellindex 0 and
                    // endindex 2. The look-ahead from j=0 then adds "A" with 2 and 3, and the
                    // look-ahead from j=1 adds "" with 4 and 5. A non-label piece is added only by
                    // the look-ahead from the piece before it, so piece 0 enters the list only
                    // when it is a label.
                    if (strings.Any(s => s == subStrings[j]))
                    {
                        fps.Add(new FooterPositions() { value = subStrings[j], paraindex = i, cellindex = j*2 , endindex = j*2+2});
                    }
                    if (j<=subStrings.Length-2)
                    {
                        if (!strings.Any(s => s == subStrings[j + 1]) && !(subStrings[j+1].Equals("\a")&& subStrings[j+2].Equals("")))
                        {
                            fps.Add(new FooterPositions() { value = subStrings[j + 1], paraindex = i, cellindex = (j+1) * 2, endindex = (j + 1) * 2 +1});
                        }
                    }
                   
                }

            }
            // ppcount counts the position entries skipped because they are flagged isLastpara, so
            // npp[i + ppcount] is the entry paired with fps[i].
            int ppcount = 0;
            // npp must hold at least fps.Count entries plus the skipped ones; a shorter list
            // is reported as missing or extra.
            for (int i = 0; i < fps.Count; i++)
            {
                if (i + ppcount >= npp.Count)
                {
                    rtnErrorMsg = new DocErrorPoint()
                    {
                        errorMessage = string.Format(GlobalContext.Resource("ContentExistPeopleCheckClass_FooterPeopleIndexMissOrMore"), fps[i].value),
                        errorPosition = new DocPosition() { paragraphIndex = fps[i].paraindex, runIndex = fps[i].cellindex },
                        fPosition = new FPosition() { endRunIndex = fps[i].endindex, location = FLocation.Footer, startRunIndex = fps[i].cellindex }
                    };
                    result = false;
                    break;
                }
                // Both sides are trimmed before comparing, so surrounding spaces never count as a
                // mismatch.
                if (npp[i + ppcount].value.Trim().Equals(fps[i].value.Trim()))
                {

                    continue;
                }

                // A label that meets a different, non-empty position value is out of order, unless
                // that position is a last-paragraph entry, which is skipped instead.
                if (strings.Any(s => s.Equals(fps[i].value)) && !npp[i+ ppcount].value.Equals(""))
                {
                    
                    if (npp[ppcount+i].isLastpara)
                    {
                        // Together with i--, this retries the same expected value against the next
                        // position. Example: fps [A, B] and positions [A, X flagged isLastpara,
                        // B]: B meets X, X is skipped, then B meets B and the method returns true.
                        ppcount++;
                        i--;
                        continue;
                    }
                    else
                    {
                        rtnErrorMsg = new DocErrorPoint()
                        {
                            errorMessage = string.Format(GlobalContext.Resource("ContentExistPeopleCheckClass_FooterPeopleIndexNotRight"), fps[i].value, npp[i+ppcount].value),
                            errorPosition = new DocPosition()
                            {
                                paragraphIndex = fps[i].paraindex,
                                runIndex = fps[i].cellindex
                            },
                            fPosition = new FPosition()
                            {
                                endRunIndex = fps[i].endindex,
                                location = FLocation.Footer,
                                startRunIndex = fps[i].cellindex
                            }
                        };
                        result = false;
                        break;
                    }
                   
                }
                // Reached for a non-label value that differs from its position, or for a label
                // facing an empty position. A last-paragraph entry is skipped as above; any other
                // entry is reported by its own value as missing or extra.
                if (npp[ppcount+i].isLastpara)
                {
                    ppcount++;
                    i-- ;
                    continue;
                }
                else
                {
                    rtnErrorMsg = new DocErrorPoint()
                    {
                        errorMessage = string.Format(GlobalContext.Resource("ContentExistPeopleCheckClass_FooterPeopleIndexMissOrMore"), npp[i+ ppcount].value),
                        errorPosition = new DocPosition()
                        {
                            paragraphIndex = fps[i].paraindex,
                            runIndex = fps[i].cellindex
                        },
                        fPosition = new FPosition()
                        {
                            endRunIndex = fps[i].endindex,
                            location = FLocation.Footer,
                            startRunIndex = fps[i].cellindex
                        }
                    };
                    result = false;
                    break;
                }
               

            }
            // Position entries left over after fps is exhausted are never compared, so they do not
            // affect the result.
            return result;
        }

        /// <summary>
        /// 获取检查参数配置
        /// </summary>
        /// <param name="baseConfig">基础配置信息</param>
        /// <returns>检查项描述对象，包含检查项名、检查项配置和检查项值类型</returns>
        public override object GetCheckDetail(FormatInfo baseConfig)
        {
            // Describes the item for configuration: a multi-select value kept under the "position"
            // key.
            string x = GlobalContext.Resource("ContentExistPeopleCheck_CheckItemName");
            return new
            {
                displayCheckItemName = x,
                checkItemConfigInfo = "position",
                checkItemValueType = GlobalContext.CheckItemValueType.MULTISELECT,
            };
        }

    }
}
