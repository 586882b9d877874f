/*
 * Adds fee tagging, base-amount calculation and sequence numbering to the delayed-data setup, only
 * for projects whose Lb is 3. Type类型标记 gives each ListDwhz entry a TEXTS6 value and each
 * ListRcjhzMx entry a TEXTS18 copy. 处理取费基数 then turns base expressions into TEXTN8 amounts by
 * swapping ListDwhz codes for their TEXTN8 values and passing the text to BiaoJiaCalc, and 安全生产费专用
 * writes comma-separated position paths into TEXTN14 across the ListGfsj tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;
using System.Text.RegularExpressions;
using DataBaseInterFace;
namespace Alvorio.ImportMem
{
    public class Import_guangdongCOS : Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            Type类型标记(gc);
        }
        void Type类型标记(Dwgc f)
        {
            // Every later step sits inside this check, so other Lb values get nothing beyond the
            // base setup.
            if (f.Lb == 3)
            {
                foreach (QingBiaoData qd in f.ListDwhz)
                {
                    if (qd.Fylb == "02")
                    {
                        QingBiaoData fs = f.ListFbfx.FirstOrDefault();
                        // The parent's TEXTS6 key only picks the branch; the stored value is the
                        // parent's Zgj, and "Y1" is used when there is no first item, no parent or
                        // no key.
                        if (fs != null && fs.Parent != null && fs.Parent.DicData.ContainsKey("TEXTS6"))
                        {
                            qd.DicData.Add("TEXTS6", fs.Parent.Zgj.ToString());
                        }
                        else
                        {
                            qd.DicData.Add("TEXTS6", "Y1");
                        }
                    }
                    else if (qd.Fylb == "07")
                    {
                        QingBiaoData cs = f.ListCsxm.FirstOrDefault();
                        if (cs != null && cs.Parent != null && cs.Parent.DicData.ContainsKey("TEXTS6"))
                        {
                            qd.DicData.Add("TEXTS6", cs.Parent.Zgj.ToString());
                        }
                        else
                        {
                            qd.DicData.Add("TEXTS6", "Y1");
                        }

                    }
                    else
                    {
                        qd.DicData.Add("TEXTS6", "Y1");
                    }

                }

                foreach (QingBiaoData qd in f.ListRcjhzMx)
                {
                    // The project-level TEXTN17 picks the source for every detail row: "1" copies
                    // TEXTS2, anything else copies TEXTS7.
                    if (f.DicData["TEXTN17"] == "1")
                        qd.DicData.Add("TEXTS18", qd.DicData["TEXTS2"]);
                    else
                        qd.DicData.Add("TEXTS18", qd.DicData["TEXTS7"]);
                }
                处理取费基数(f);
                安全生产费专用(f);
            }
        }
        void 安全生产费专用(Dwgc f)
        {
            int index = 0;
            QingBiaoData Fbfx = f.ListGfsj.FirstOrDefault();
            if (Fbfx != null)
            {
                // Only entries at the first entry's Level get top numbers "1", "2", …; deeper
                // entries are numbered by the recursion below.
                foreach (QingBiaoData c in f.ListGfsj.Where(s => s.Level == Fbfx.Level))
                {
                    c.DicData["TEXTN14"] = (++index).ToString();
                     设置序号路径(c, c.DicData["TEXTN14"]);
                }
            }



        }
        private static void 设置序号路径(QingBiaoData f, string xhlj)
        {
            int i = 0;
            foreach (QingBiaoData d in f.Children)
            {
                i++;
                // Builds the path from the parent's: under "2" the children get "2,1" and "2,2",
                // their children "2,1,1", and an empty prefix yields just the position.
                d.DicData["TEXTN14"] = xhlj == "" ? i.ToString() : xhlj + "," + i;
                设置序号路径(d, xhlj == "" ? i.ToString() : xhlj + "," + i);
            }
        }
        /// <summary>
        /// 处理取费基数
        /// </summary>
        /// <param name="f"></param>
        void 处理取费基数(Dwgc f)
        {
            // Only the first "13" entry is used; without one the expression is empty, evaluates to
            // 0, and nothing is written.
            QingBiaoData fs = f.ListDwhz.Where(s => s.Fylb == "13").FirstOrDefault();
            string jsbds = "";
            if (fs != null)
            {
                jsbds = fs.DicData["TEXTS4"];
            }

            decimal jsz = 计算基数表达式(jsbds, f.ListDwhz);
            decimal bl;
            bl = 0;
            if (fs != null)
            {
                decimal.TryParse(Convert.ToString(fs.DicData["TEXTN2"]), out bl);
            }

            // TEXTN2 acts as a percentage: a base of 2000 with "1.5" gives 30, while zero or
            // unparsable text leaves the base unscaled.
            if (bl != 0)
            {
                jsz = jsz * bl / 100;
            }
            if (fs != null)
            {
                fs.DicData["TEXTN8"] = jsz.ToString();
            }

            // These entries get their raw evaluated base from TEXTS20, with no percentage applied.
            foreach (QingBiaoData s in f.ListGfsj.Where(s=>s.Fylb=="33"||s.Fylb=="34"||s.Fylb=="35"))
            {
                jsbds = s.DicData["TEXTS20"];
                jsz = 计算基数表达式(jsbds, f.ListDwhz);
                s.DicData["TEXTN8"] = jsz.ToString();
            }
        }
        /// <summary>
        /// 计算基数表达式
        /// </summary>
        /// <param name="jsbds"></param>
        /// <param name="bds"></param>
        /// <returns></returns>
        decimal 计算基数表达式(string jsbds, List<QingBiaoData> bds)
        {
            decimal value = 0;
            jsbds = jsbds.Replace("[", "");
            // Fixed words become single characters so they survive the operator split as tokens
            // that can match Fylb codes.
            jsbds = jsbds.Replace("人工费", "$");
            jsbds = jsbds.Replace("材料费", "~");
            jsbds = jsbds.Replace("机械费", "^");
            jsbds = jsbds.Replace("设备费", "&");
            jsbds = jsbds.Replace("管理费", "|");
            jsbds = jsbds.Replace("利润", "%");
            if (jsbds != "")
            {
                string[] arr1 = jsbds.Split(new[] { '+', '-', '*', '/', '(', ')' });
                DataBaseInterFace.BiaoJiaCalc dr = new DataBaseInterFace.BiaoJiaCalc();
                int index = 0;
                foreach (string s in arr1)
                {
                    string value1 = s;
                    // Empty tokens from adjacent operators or parentheses, and tokens starting
                    // with a digit, stay as literal text.
                    if (value1.ToString() == "" || new Regex(@"^[0-9]\d*")
                        .IsMatch(value1)) continue;
                    string value2 = "0";
                    Regex regex = new Regex(@"(^\[.{0,10})+(.*)+(.{0,10}\]$)");
                    if (regex.IsMatch(value1))
                    {
                        value2 = "[" + value1.Replace("[", "").Replace("]", "") + "]";
                    }
                    else
                    {
                        // The token is trimmed for the lookup; the first matching entry's TEXTN8
                        // is wrapped in brackets, and a token with no match becomes "0".
                        var d = bds.Where(p => p.Fylb == value1.Trim());
                        if (d.Count() > 0)
                        {
                            value2 = "[" + Convert.ToString(d.FirstOrDefault().DicData["TEXTN8"]) + "]";
                        }
                    }
                    // index moves past each substituted value so the next search starts after text
                    // already replaced: with A at 100, "A+B*0.5" becomes "[100]+B*0.5" before B is
                    // handled.
                    var staNameIndex = jsbds.IndexOf(value1, index);
                    jsbds = jsbds.Substring(0, staNameIndex + value1.Length).Replace(value1, value2) + jsbds.Substring(staNameIndex + value1.Length);
                    index = staNameIndex + value2.Length;
                }
                // The calculator's result is rounded to two places away from zero, so 12.345 gives
                // 12.35.
                value = Math.Round(Convert.ToDecimal(dr.GetValue(jsbds)), 2, MidpointRounding.AwayFromZero);
            }
            return value;
        }
    }
}
