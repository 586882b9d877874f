/*
 * After the base delayed initialisation, this numbers the unit summary rows of a Dwgc and appends
 * three summary rows of its own. One shared counter runs through, in order: three Dwhz categories,
 * one added row, matching Qtxm entries, two more Dwhz categories and two closing rows. Each value
 * is written as Chinese numerals, so the order of the loops fixes the sequence. A second counter
 * gives plain digits to one other Qtxm kind. The closing rows carry the Hj totals of the Zygczg
 * and Zcbfwf entries.
 */
using System;
using System.Linq;
using DataBaseInterFace;
using DataBaseInterFace.Model;
using Alvorio;

namespace Alvorio.ImportMem
{
    public class Import_scsl31 : Import
    {
        readonly DataCommon data = new DataCommon();

        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            InitDwhz(gc);
        }

        private void InitDwhz(Dwgc f)
        {
            // Both totals stay 0 when no entries of their type exist, and are later stored as
            // decimal strings.
            decimal zygc = 0;
            decimal qtfy = 0; 
            foreach (var item in f.ListQtxmEx.Where(o => o.DataType == EnumDataType.Zygczg))
            {
                zygc = zygc + item.Hj;
            }
            foreach (var item in f.ListQtxmEx.Where(o => o.DataType == EnumDataType.Zcbfwf))
            {
                qtfy = qtfy + item.Hj;
            }            
             
            // i is shared by every Chinese-numbered stage below. For example, with two matching
            // Dwhz rows first, those get 1 and 2 and the added row gets 3. j counts only the third
            // Qtxm kind and never advances i.
            int i = 1;
            int j = 1;
            foreach (var item in data.GetDataList_Lambda(f, EnumDataType.Dwhz))
            {
                if (item != null)
                {
                    // Only these three categories are numbered in this first pass; the two other
                    // categories come after the Qtxm pass, so they receive later numbers.
                    if (item.Fylb == MemoryLangs.V8lIT4rUfw(6404) || item.Fylb == MemoryLangs.V8lIT4rUfw(6398) ||
                        item.Fylb == MemoryLangs.V8lIT4rUfw(10248))
                    {
                        item.DicData.Add(MemoryLangs.V8lIT4rUfw(9192), NumberToChinese(i++.ToString()));
                    }
                }
            }

            // This row is added after the first group so its number follows theirs; unlike the two
            // closing rows, it carries no amount.
            QingBiaoData temp = new QingBiaoData();
            temp.DicData[MemoryLangs.V8lIT4rUfw(9192)] = NumberToChinese(i++.ToString());
            temp.DicData[MemoryLangs.V8lIT4rUfw(9448)] = MemoryLangs.V8lIT4rUfw(10254);
            temp.DicData[MemoryLangs.V8lIT4rUfw(10266)] = MemoryLangs.V8lIT4rUfw(10280);
            f.ListDwhz.Add(temp);

            foreach (var item in data.GetDataList_Lambda(f, EnumDataType.Qtxm))
            {
                // The first two branches share the same second-key test and differ only in the
                // first key's value; both continue the shared Chinese sequence.
                if (item != null && item.DicData[MemoryLangs.V8lIT4rUfw(2108)] ==
                    MemoryLangs.V8lIT4rUfw(6404) && item.DicData[MemoryLangs.V8lIT4rUfw(10288)] ==
                    MemoryLangs.V8lIT4rUfw(6404))
                {
                    item.DicData.Add(MemoryLangs.V8lIT4rUfw(10298), NumberToChinese(i++.ToString()));
                }
                else if (item != null && item.DicData[MemoryLangs.V8lIT4rUfw(2108)] ==
                         MemoryLangs.V8lIT4rUfw(6586) && item.DicData[MemoryLangs.V8lIT4rUfw(10288)] ==
                         MemoryLangs.V8lIT4rUfw(6404))
                {
                    item.DicData.Add(MemoryLangs.V8lIT4rUfw(10298), NumberToChinese(i++.ToString()));
                }
                else if (item != null && item.DicData[MemoryLangs.V8lIT4rUfw(10288)] ==
                         MemoryLangs.V8lIT4rUfw(6398))
                {
                    // Entries of this kind get plain digits 1, 2, 3 and so on from their own
                    // counter.
                    item.DicData.Add(MemoryLangs.V8lIT4rUfw(10298), j++.ToString());
                }
            }

            foreach (var item in data.GetDataList_Lambda(f, EnumDataType.Dwhz))
            {
                if (item != null)
                {
                    // These rows are numbered after the Qtxm pass, so they continue the sequence
                    // where the Qtxm entries left off.
                    if (item.Fylb == MemoryLangs.V8lIT4rUfw(10314) ||
                        item.Fylb == MemoryLangs.V8lIT4rUfw(10324))
                    {
                        item.DicData.Add(MemoryLangs.V8lIT4rUfw(9192), NumberToChinese(i++.ToString()));
                    }
                }
            }

            // The two closing rows take the last two numbers and hold the totals summed at the
            // start.
            var temp1 = new QingBiaoData();
            temp1.DicData[MemoryLangs.V8lIT4rUfw(9192)] = NumberToChinese(i++.ToString());
            temp1.DicData[MemoryLangs.V8lIT4rUfw(9448)] = MemoryLangs.V8lIT4rUfw(9764);
            temp1.DicData[MemoryLangs.V8lIT4rUfw(10266)] = MemoryLangs.V8lIT4rUfw(10334);
            temp1.DicData[MemoryLangs.V8lIT4rUfw(9284)] = zygc.ToString();
            f.ListDwhz.Add(temp1);

            var temp2 = new QingBiaoData();
            temp2.DicData[MemoryLangs.V8lIT4rUfw(9192)] = NumberToChinese(i++.ToString());
            temp2.DicData[MemoryLangs.V8lIT4rUfw(9448)] = MemoryLangs.V8lIT4rUfw(9916);
            temp2.DicData[MemoryLangs.V8lIT4rUfw(10266)] = MemoryLangs.V8lIT4rUfw(10342);
            temp2.DicData[MemoryLangs.V8lIT4rUfw(9284)] = qtfy.ToString();
            f.ListDwhz.Add(temp2);
        }

        /// <summary>
        /// Converts a digit string with ConvertDigits, then trims at most one character from the
        /// start when the result begins with the first marker, and one from the end when it ends
        /// with the second.
        /// </summary>
        public static string NumberToChinese(string number)
        {
            string chinese = ConvertDigits(number);
            if (chinese.StartsWithEx(MemoryLangs.V8lIT4rUfw(10350)))
            {
                chinese = chinese.Substring(1, chinese.Length - 1);
            }

            if (chinese.EndsWith(MemoryLangs.V8lIT4rUfw(10358)))
            {
                chinese = chinese.Substring(0, chinese.Length - 1);
            }

            return chinese;
        }

        /// <summary>
        /// Builds the result digit by digit. Each digit picks its numeral from strEn, and its place
        /// suffix from strCn by its distance from the rightmost digit, which gets the empty suffix.
        /// For "12": the first pass appends strEn[1] and strCn[1]; the second appends strEn[2] and
        /// the empty string.
        /// </summary>
        private static string ConvertDigits(string f)
        {
            try
            {
                string[] strEn = new string[]
                {
                    MemoryLangs.V8lIT4rUfw(10366), MemoryLangs.V8lIT4rUfw(10372), MemoryLangs.V8lIT4rUfw(10378),
                    MemoryLangs.V8lIT4rUfw(10384), MemoryLangs.V8lIT4rUfw(10390), MemoryLangs.V8lIT4rUfw(10396),
                    MemoryLangs.V8lIT4rUfw(10402), MemoryLangs.V8lIT4rUfw(10408), MemoryLangs.V8lIT4rUfw(10414),
                    MemoryLangs.V8lIT4rUfw(10420)
                };
                string[] strCn = new[]
                {
                    "", MemoryLangs.V8lIT4rUfw(10426), MemoryLangs.V8lIT4rUfw(10432), MemoryLangs.V8lIT4rUfw(10438),
                    MemoryLangs.V8lIT4rUfw(10444), MemoryLangs.V8lIT4rUfw(10426), MemoryLangs.V8lIT4rUfw(10432),
                    MemoryLangs.V8lIT4rUfw(10438),
                    MemoryLangs.V8lIT4rUfw(10450)
                };
                char[] arr = f.ToCharArray();
                string convertStr = "";
                for (int i = 0; i < arr.Length; i++)
                {
                    // Subtracting 48, the code of '0', turns a digit character into an index from
                    // 0 to 9.
                    convertStr += strEn[arr[i] - 48];
                    convertStr += strCn[arr.Length - 1 - i];
                }

                return convertStr;
            }
            catch
            {
                // A non-digit character or more than nine digits indexes out of range and ends up
                // here, so the input is returned unchanged.
                return f;
            }
        }
    }
}
