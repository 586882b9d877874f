/*
 * Checks and repairs the first-line indent of every paragraph in a table's cells against the
 * requirement string in formatInfo.TableFirstIndex. Check walks rows, cells and paragraphs and
 * records one error point per failing paragraph. A paragraph is compared in points when it has no
 * character-unit indent and the requirement mentions 厘米; otherwise it is compared in character
 * units. Optimize writes the required character-unit indent into every paragraph, and
 * GetCheckDetail returns the requirement for display.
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
    /// 表格首行缩进
    /// </summary>
    [CheckMethod("Table", "Table", "", GlobalContext.CheckType.TableFirstIndent, false)]
    public class TableFirstIndentCheckClass : CheckBase
    {
        
        /// <summary>
        /// Collects one error point per non-conforming paragraph. It is an instance field, so
        /// entries added by an earlier Check call on the same object stay in it and are returned
        /// again.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// Maps requirement strings to indent targets, and Check reads it only with centimetre
        /// keys. Centimetre keys give point values compared with FirstLineIndent, e.g. "0.74厘米" →
        /// 21, about 0.74 × 28.35.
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
        /// Maps each combined or character requirement to its character-only form, e.g.
        /// "2字符/0.74厘米" → "2字符".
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
        /// Every paragraph is checked, so one table can add many errors. The result is false with
        /// the last error in rtnErrorMsg and the whole list if any paragraph failed; otherwise it
        /// is true with null errors.
        /// </summary>
        public override CheckMsg Check(string docName, Document doc, object obj, FormatInfo formatInfo, LayoutCollector lc)
        {
            bool bCheck = false;
            bool bIndent = true; //缩进是否正确
            // compareStr depends only on the requirement, so it has the same value for every
            // paragraph. If the requirement contains 厘米 without ending in it, compareStr stays
            // empty and the point target stays 0.
            string compareStr = "";
            string strReal = "";
            double dCompareNum = 0;
           
            Table tb = (Table)obj;
            foreach (Row row in tb.Rows)
            {
                foreach (Cell cell in row.Cells)
                {
                    IEnumerable<Paragraph> paraLst = cell.Paragraphs.OfType<Paragraph>();
                    foreach (Paragraph para in paraLst)
                    {
                        // Reset for each paragraph so that one failing paragraph does not mark the
                        // next.
                        bIndent = true;
                        ParagraphFormat paraFormat = para.ParagraphFormat;
                        #region 表格缩进判断
                        //如果单位是“厘米”则需从缩进字典中读取对应基准
                        if (formatInfo.TableFirstIndex.EndsWith("厘米")&& formatInfo.TableFirstIndex.Contains("/"))
                        {
                            // A requirement that has both units, like "2字符/0.74厘米", yields a
                            // cm key here. The part after the slash ("0.74厘米") is the key into
                            // IndentDic.
                            compareStr = formatInfo.TableFirstIndex.Split('/')[1];
                        }
                        else if (formatInfo.TableFirstIndex.EndsWith("厘米"))
                        {
                            compareStr = formatInfo.TableFirstIndex;
                        }
                        //判断格式
                        if (paraFormat.CharacterUnitFirstLineIndent == 0 && formatInfo.TableFirstIndex.Contains("厘米"))
                        {
                            // Example: requirement "2字符/0.74厘米" gives compareStr "0.74厘米" and a
                            // target of 21 points. A paragraph with no character-unit indent and
                            // FirstLineIndent 10.5 fails, and strReal becomes 10.5 / 28.35 rounded
                            // = "0.37厘米".
                            dCompareNum = string.IsNullOrEmpty(compareStr) ? dCompareNum : System.Convert.ToDouble(IndentDic[compareStr]);
                            if (paraFormat.FirstLineIndent != dCompareNum)
                            {
                                bIndent = false;
                                // Dividing points by 28.35 per centimetre turns the actual indent
                                // back into centimetres for the message, rounded to two places.
                                strReal = (System.Math.Round(paraFormat.FirstLineIndent / 28.35f, 2)).ToString() + "厘米";
                            }
                        }
                        else if (System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableFirstIndex]) != paraFormat.CharacterUnitFirstLineIndent)
                        {
                            // A paragraph with a character-unit indent, or any paragraph when the
                            // requirement has no 厘米, must equal the number GlobalContext.dic gives
                            // for the full requirement string. A paragraph indented only in points
                            // reads as 0 characters here.
                            bIndent = false;
                            strReal = paraFormat.CharacterUnitFirstLineIndent + "字符";
                        }
                        #endregion

                        #region 是否生成呈现
                        if (!bIndent)
                        {

                            string strMsg = "表格首行缩进：" + ((bIndent) ? "符合" : "不符合");
                            // Cell text is the locating text in both positions, and the page
                            // number comes from the table's layout position through the
                            // LayoutCollector.
                            errorPoint = new logCheck().logCheckError(docName,
                                GlobalContext.CheckType.TableFirstIndent, //检查项编码
                                "表格首行缩进",
                                "表格首行缩进：" + formatInfo.TableFirstIndex,//格式要求
                                (strMsg + ",表格首行缩进：" + strReal),
                                (strMsg + ",表格首行缩进：" + strReal),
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
        /// For each paragraph, the point indent is cleared before the character-unit indent is set
        /// from GlobalContext.dic for the whole requirement string. It always reports success.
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
                        paraFormat.FirstLineIndent = 0;
                        paraFormat.CharacterUnitFirstLineIndent = System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableFirstIndex]);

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

        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // Returns the requirement under its label, or null when no first-line indent
            // requirement is set.
            if (!string.IsNullOrEmpty(formatInfo.TableFirstIndex))
            {
                Dictionary<string, string> dicIndent = new Dictionary<string, string>();
                dicIndent.Add("表格首行缩进", "表格首行缩进：" + formatInfo.TableFirstIndex);
                return dicIndent;
            }
            else
            {
                return null;
            }
        }
    }
}
