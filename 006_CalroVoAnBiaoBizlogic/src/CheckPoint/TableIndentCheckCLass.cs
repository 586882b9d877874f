/*
 * Checks and repairs the left and right indents of paragraphs in a table's cells against
 * formatInfo.TableLeftIndex and TableRightIndex. For each side, Check uses the same
 * point-or-character comparison as the first-line indent check. It also adds a rule: when a side's
 * requirement resolves to zero, a paragraph fails if it has a point indent on that side and a
 * positive first-line indent. Each failing paragraph adds one error point describing both sides.
 * Optimize zeroes point indents and hanging indents, then writes the required character-unit
 * indents.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using System.Linq;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 表格缩进
    /// </summary>
    [CheckMethod("Table", "Table", "", GlobalContext.CheckType.TableIndent, false)]
    public class TableIndentCheckClass : CheckBase
    {
        /// <summary>
        /// Instance field, so errors from earlier Check calls on the same object remain in it and
        /// are returned again.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// Centimetre keys map to point targets for LeftIndent and RightIndent, e.g. "1.11厘米" →
        /// 31.45. Check reads it only with the part after any slash.
        /// </summary>
        public Dictionary<string, object> IndentDic = new Dictionary<string, object>
        {
            { "0字符/0厘米",0},
            { "1字符/0.37厘米",1},
            { "2字符/0.74厘米",2},
            { "3字符/1.11厘米",3},
            { "0字符",0},
            { "1字符",1},
            { "2字符",2},
            { "3字符",3},
            { "0厘米",0},
            { "0.37厘米",10.5},
            { "0.74厘米",21},
            { "1.11厘米",31.45}
            
        };
        /// <summary>
        /// Maps each requirement string to its character-only form.
        /// </summary>
        public Dictionary<string, string> IndentDicDetail = new Dictionary<string, string>
        {
            { "0字符/0厘米","0字符"},
            { "1字符/0.37厘米","1字符"},
            { "2字符/0.74厘米","2字符"},
            { "3字符/1.11厘米","3字符"},            
            { "0字符","0字符"},
            { "1字符","1字符"},
            { "2字符","2字符"},
            { "3字符","3字符"}            
        };

        /// <summary>
        /// The two sides of each paragraph are judged independently, and the paragraph fails if
        /// either side fails. The result is false with the last error and the full list if any
        /// paragraph failed; otherwise it is true with nulls.
        /// </summary>
        public override CheckMsg Check(string docName, Document doc, object obj, FormatInfo formatInfo, LayoutCollector lc)
        {
            bool bCheck = false;
            bool bLeftIndent = true; //左侧缩进是否正确
            bool bRightIndent = true; //右侧缩进是否正确
            // The keys and targets depend only on the requirements, so once set they hold the same
            // values for every paragraph.
            string compareStrLeft = ""; //左侧缩进比对
            string compareStrRight = ""; //右侧缩进比对
            string strReal = ""; //左侧缩进实际值
            string strRealRight = ""; //右侧缩进实际值
            double dCompareNumLeft = 0; //左侧缩进比对值
            double dCompareNumRight = 0; //右侧缩进比对值
            
            Table tb = (Table)obj;
            foreach (Row row in tb.Rows)
            {
                foreach (Cell cell in row.Cells)
                {
                    IEnumerable<Paragraph> paraLst = cell.Paragraphs.OfType<Paragraph>();
                    foreach (Paragraph para in paraLst)
                    {
                        // Both flags are reset for each paragraph. strReal and strRealRight are
                        // not reset and are rewritten only when a comparison on that side fails.
                        bLeftIndent = true;
                        bRightIndent = true;
                        ParagraphFormat paraFormat = para.ParagraphFormat;
                        #region 表格缩进判断
                        //如果单位是“厘米”则需从缩进字典中读取对应基准
                        if (formatInfo.TableLeftIndex.EndsWith("厘米"))
                        {
                            // A "字符/厘米" or plain "厘米" requirement gives a cm key. The part
                            // after any slash, for example "0.37厘米", is looked up in IndentDic.
                            compareStrLeft = formatInfo.TableLeftIndex.Split('/').Last();
                        }
                        // Split('/').Last() returns the whole string when there is no slash, so
                        // "0.37厘米" and "1字符/0.37厘米" both yield "0.37厘米".
                        if (formatInfo.TableRightIndex.EndsWith("厘米"))
                        {
                            compareStrRight = formatInfo.TableRightIndex.Split('/').Last();
                        }
                        //左侧判断格式
                        if (paraFormat.CharacterUnitLeftIndent == 0 && formatInfo.TableLeftIndex.Contains("厘米"))
                        {
                            // Example: left requirement "1字符/0.37厘米" gives a target of 10.5
                            // points. A paragraph with no character-unit left indent and
                            // LeftIndent 21 fails, and strReal becomes 21 / 28.35 rounded =
                            // "0.74厘米".
                            dCompareNumLeft = string.IsNullOrEmpty(compareStrLeft) ? dCompareNumLeft : System.Convert.ToDouble(IndentDic[compareStrLeft]);
                            if (paraFormat.LeftIndent != dCompareNumLeft)
                            {
                                bLeftIndent = false;
                                strReal = (System.Math.Round(paraFormat.LeftIndent / 28.35f, 2)).ToString() + "厘米";
                            }
                        }
                        else if (paraFormat.CharacterUnitLeftIndent != System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableLeftIndex]))
                        {
                            // Paragraphs with a character-unit left indent, or any paragraph when
                            // the requirement lacks 厘米, are compared in characters. The comparison
                            // is against the number GlobalContext.dic gives for the full left
                            // requirement.
                            bLeftIndent = false;
                            strReal = paraFormat.CharacterUnitLeftIndent + "字符";
                        }
                        //右侧判断格式
                        if (paraFormat.CharacterUnitRightIndent == 0 && formatInfo.TableRightIndex.Contains("厘米"))
                        {
                            // Same point comparison for the right side, using its own key and
                            // target.
                            dCompareNumRight = string.IsNullOrEmpty(compareStrRight) ? dCompareNumRight : System.Convert.ToDouble(IndentDic[compareStrRight]);
                            if (paraFormat.RightIndent != dCompareNumRight)
                            {
                                bRightIndent = false;
                                strRealRight = (System.Math.Round(paraFormat.RightIndent / 28.35f, 2)).ToString() + "厘米";
                            }
                        }
                        else if (paraFormat.CharacterUnitRightIndent != System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableRightIndex]))
                        {
                            bRightIndent = false;
                            // A right-side character mismatch reports the actual character count,
                            // e.g. "1字符".
                            strRealRight = paraFormat.CharacterUnitRightIndent + "字符";
                        }
                        // Extra rule: when the left requirement resolves to 0 in
                        // GlobalContext.dic, a paragraph fails even if the comparisons above
                        // passed. This happens when it has a nonzero point left indent and a
                        // positive first-line indent.
                        if (System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableLeftIndex]) == 0 &&
                            paraFormat.LeftIndent != 0 &&
                            para.ParagraphFormat.FirstLineIndent > 0)
                        {
                            bLeftIndent = false;
                        }
                        // The right side applies the same test with RightIndent, again gated on a
                        // positive first-line indent.
                        if (System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableRightIndex]) == 0 &&
                            paraFormat.RightIndent != 0 &&
                            para.ParagraphFormat.FirstLineIndent > 0)
                        {
                            bRightIndent = false;
                        }
                        #endregion

                        #region 是否生成呈现
                        if (!bLeftIndent || !bRightIndent)
                        {

                            // Example: left passes and right fails at 1 character, giving
                            // "左侧：符合，右侧：不符合：1字符".
                            string strMsg = "左侧：" + ((bLeftIndent) ? "符合" : "不符合：" + strReal) + "，右侧：" + ((bRightIndent) ? "符合" : "不符合：" + strRealRight);
                            // The page number comes from the table's position through the
                            // LayoutCollector, and cell text is the locating text.
                            errorPoint = new logCheck().logCheckError(docName,
                                GlobalContext.CheckType.TableIndent, //检查项编码
                                "缩进",
                                "左侧：" + formatInfo.TableLeftIndex + "；右侧：" + formatInfo.TableRightIndex,//格式要求
                                strMsg,
                                strMsg,
                                System.DateTime.Now.ToString(), //检查日期
                                null, //章号
                                FormatCheck.GetNodePageNumber(lc, tb),
                                cell.GetText(), //检查段落——定位依据（比对的文本）
                                cell.GetText()); //表格部位-定位依据（比对文本）
                            rtnErrorMsgLst.Add(errorPoint);
                            bCheck = true;
                        }
                        #endregion
                    }
                }
            }

            if (bCheck)
            {
                return new CheckMsg()
                {
                    rtnResult = false,
                    rtnMsg = "",
                    rtnErrorMsg = errorPoint,
                    rtnErrorMsgLst = rtnErrorMsgLst
                };
            }
            else
            {
                return new CheckMsg()
                {
                    rtnResult = true,
                    rtnMsg = "",
                    rtnErrorMsg = null,
                    rtnErrorMsgLst = null
                };
            }
        }

        /// <summary>
        /// For each paragraph, point indents on both sides are zeroed and a negative first-line
        /// indent is zeroed in both units. The character-unit indents are then set from
        /// GlobalContext.dic, and success is always reported.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object obj, FormatInfo formatInfo)
        {
            Table tb = (Table)obj;
            foreach (Row row in tb.Rows)
            {
                foreach (Cell cell in row.Cells)
                {
                    //设置表格文字格式
                    IEnumerable<Paragraph> paraLst = cell.Paragraphs.OfType<Paragraph>();
                    foreach (Paragraph para in paraLst)
                    {
                        ParagraphFormat paraFormat = para.ParagraphFormat;
                        paraFormat.LeftIndent = 0;
                        paraFormat.RightIndent = 0;
                        // Only negative first-line values (hanging indents) are cleared. Positive
                        // first-line indents are kept, and the zero-requirement rule in Check
                        // still tests them.
                        if (paraFormat.CharacterUnitFirstLineIndent < 0)
                        {
                            paraFormat.CharacterUnitFirstLineIndent = 0;
                            paraFormat.FirstLineIndent = 0;
                        }
                        paraFormat.CharacterUnitLeftIndent = System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableLeftIndex]);
                        paraFormat.CharacterUnitRightIndent = System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableRightIndex]);

                    }
                }
            }

            return new CheckMsg()
            {
                rtnResult = true,
                rtnMsg = "",
                rtnErrorMsg = null,
                rtnErrorMsgLst = null
            };

            
        }

        /// <summary>
        /// Returns a one-entry dictionary describing both sides only when both requirements are
        /// set; otherwise it returns null.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // 缩进：左侧、右侧
            if (!string.IsNullOrEmpty(formatInfo.TableLeftIndex) && !string.IsNullOrEmpty(formatInfo.TableRightIndex))
            {
                Dictionary<string, string> dicIndent = new Dictionary<string, string>();
                dicIndent.Add("表格缩进", "左侧：" + formatInfo.TableLeftIndex + "；右侧：" + formatInfo.TableRightIndex);
                return dicIndent;
            }
            else
            {
                return null;
            }
        }
    }
}
