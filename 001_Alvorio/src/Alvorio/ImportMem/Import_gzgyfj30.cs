/*
 * Post-processes imported project data after the base Import's delayed initialisation. The
 * project-level override collects Pscl entries from every unit project with Lb 3, merges them into
 * one list in xmdw.ListQtxmEx, and copies flagged QingDan items from each unit's ListFbfx and
 * ListCsxm into xmdw.ListFbfx. The unit-level override gives Clzg and FaBaoRenCl entries in Lb 3
 * units two normalised match keys built by Repair. Both overrides call the base method before
 * making their own changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_gzgyfj30 : Import
    {
        private DataCommon m_DataCommon;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(XmData xm)
        {
            // Base initialisation runs first, and the repair then works on whatever the base left
            // in xmData.
            base.InitDelayData(xm);
            RepairPscl(xm);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RepairPscl(XmData xmData)
        {
            // Maps each composite key to the single merged entry that stands for all Pscl items
            // sharing it.
            Dictionary<string, QingBiaoData> December = new Dictionary<string, QingBiaoData>();

            // Only unit projects with Lb 3 are merged; all other entries in gGcList are ignored.
            var dwList = xmData.gGcList.FindAll(o => o.Lb == 3);

            foreach (var dw in dwList)
            {
                // 处理工程清单（QtxmEx）
                foreach (var xm in dw.ListQtxmEx.Where(s => s.DataType == EnumDataType.Pscl))
                {
                    // 构造唯一键
                    var key = string.Concat(new object[] { xm.Bh, xm.Mc, xm.Dw, xm.DicData["stq4xv661dXw95Bu5s"], xm.Dj });

                    if (!December.ContainsKey(key))
                    {
                        // The new entry stores every value as a string, and the amount is Dj×Sl
                        // rounded to two places away from zero, e.g. Dj 1.005 and Sl 3 give 3.015,
                        // stored as "3.02".
                        var newItem = new QingBiaoData
                        {
                            DataType = EnumDataType.Pscl,
                            DicData =
                            {
                                ["H4fVqGbQmiPPBKWUz3"] = xm.Bh,
                                ["RaBrt5iP6YdKqOCrpD"] = xm.Mc,
                                ["PEareUo46xea3EPEgO6"] = xm.Dw,
                                ["stq4xv661dXw95Bu5s"] = xm.DicData["stq4xv661dXw95Bu5s"],
                                ["A9breDGUsXg3piOwmU"] = xm.Dj.ToString(),
                                ["9RbOwI1VL6X8gT5kFq"] = xm.Sl.ToString(),
                                ["C3Pw3SH3Iq1C7ylPd2"] = Math.Round(xm.Dj * xm.Sl, 2, MidpointRounding.AwayFromZero).ToString()
                            }
                        };
                        // Later items with the same key update this entry instead of adding
                        // another one.
                        December.Add(key, newItem);
                    }
                    else
                    {
                        // 叠加数量并重新计算金额
                        var existingItem = December[key];
                        // The quantity is read back from its stored string, so text that will not
                        // parse makes ConvertStr2Decimal throw, e.g. stored "2" plus Sl 3 is
                        // stored as "5".
                        var newSl = ConvertStr2Decimal(existingItem.DicData["9RbOwI1VL6X8gT5kFq"]) + xm.Sl;
                        existingItem.DicData["9RbOwI1VL6X8gT5kFq"] = newSl.ToString();
                        existingItem.DicData["C3Pw3SH3Iq1C7ylPd2"] = Math.Round(existingItem.Dj * existingItem.Sl, 2, MidpointRounding.AwayFromZero).ToString();
                    }
                }

                // 合并 ListFbfx 和 ListCsxm 中的清单到项目的 ListFbfx
                foreach (var item in dw.ListFbfx.Union(dw.ListCsxm).Where(s => s.DataType == EnumDataType.QingDan && bool.Parse(s.DicData["LQaJG4KO0SVttXOdZt"])))
                {
                    // Union yields an item that appears in both lists only once, and bool.Parse
                    // throws unless the flag text is "True" or "False" (case-insensitive).
                    xmData.xmdw.ListFbfx.Add(item);
                }
            }
            // The merged entries are appended once, after every unit has been scanned.
            xmData.xmdw.ListQtxmEx.AddRange(December.Values);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            RepairPbfhjs(gc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RepairPbfhjs(Dwgc gc)
        {
            // Only units with Lb 3 are changed; every other unit keeps exactly what the base left.
            if (gc.Lb != 3)
            {
                return;
            }
            // 定义需要处理的 DataType 枚举值（Clzg 和 FaBaoRenCl）
            var targetTypes = new HashSet<EnumDataType>
            {
                EnumDataType.Clzg,
                EnumDataType.FaBaoRenCl
            };

            foreach (var xm in gc.ListQtxmEx.Where(s => targetTypes.Contains(s.DataType)))
            {
                // Keys that are already present are kept, so running this again neither overwrites
                // them nor hits a duplicate Add.
                if (!xm.DicData.ContainsKey("jNk8bfTAGQYHEGSQg6"))
                {
                    // The key is name + extra field + unit after Repair, e.g. "钢筋 （HRB400）", "A",
                    // "t" become "钢筋(HRB400)At".
                    xm.DicData.Add("jNk8bfTAGQYHEGSQg6", Repair(xm.Mc + xm.DicData["stq4xv661dXw95Bu5s"] + xm.Dw));
                }

                if (!xm.DicData.ContainsKey("JSlaLuKd4SmQsLaCCJ"))
                {
                    xm.DicData.Add("JSlaLuKd4SmQsLaCCJ", Repair(xm.Mc + xm.DicData["stq4xv661dXw95Bu5s"]));
                }
            }
        }

        #region 脏数据修复

        /// <summary>
        /// Normalises text for matching: it returns "" for null or empty input, drops CR, LF, tab
        /// and both space widths, and maps full-width ，。．：？（） to ASCII, e.g. "（a， b）" becomes
        /// "(a,b)".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string Repair(string so)
        {
            if (string.IsNullOrEmpty(so))
            {
                return "";
            }

            // 预分配缓冲区
            int length = so.Length;
            // The output can never be longer than the input because each character is dropped or
            // swapped one-for-one.
            char[] buffer = new char[length];
            int index = 0;

            // 逐字符处理
            for (int i = 0; i < length; i++)
            {
                char c = so[i];
                switch (c)
                {
                    // 跳过空白字符（包含全角空格 \u3000）
                    case '\r':
                    case '\n':
                    case '\t':
                    case ' ':     // 半角空格
                    case (char)12288: // 全角空格 \u3000
                        continue;

                    // 替换全角标点为半角
                    case '，': c = ','; break;
                    case '。':
                    case '．': c = '.'; break;
                    case '：': c = ':'; break;
                    case '？': c = '?'; break;
                    case '（': c = '('; break;
                    case '）': c = ')'; break;
                }
                // index counts only the kept characters, so the final string is cut to that
                // length.
                buffer[index++] = c;
            }

            // 使用 new string(char[], startIndex, length) 构造结果
            return new string(buffer, 0, index);
        }

        #endregion

        /// <summary>
        /// Parses with decimal.TryParse and throws a plain Exception with the bad text instead of
        /// returning a default value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal ConvertStr2Decimal(string so)
        {
            decimal result;
            if (!decimal.TryParse(so, out result))
            {
                throw new Exception("脏数据导致转换失败:" + so);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Import_gzgyfj30()
        {
            m_DataCommon = new DataCommon();
        }
    }
}
