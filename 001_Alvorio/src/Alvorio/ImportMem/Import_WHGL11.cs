/*
 * Replaces marked placeholder values in bill items with looked-up strings after the base
 * delayed-data setup. Each direct child of each ListFbfx entry has every DicData value checked for
 * the inherited SpecialMark prefix. The rest of the value is split on commas and resolved through
 * the shared DataCommon instance, against the project when the first part is "工程文件" and against
 * the item itself otherwise.
 */
using System;
using System.Linq;
using DataBaseInterFace.Model;
using DataBaseInterFace;
namespace Alvorio.ImportMem
{
    public class Import_WHGL11 : Import
    {
        /// <summary>
        /// One DataCommon is created per importer and reused for every lookup.
        /// </summary>
        DataCommon db = new DataCommon();
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            处理分部分项HTF(gc);
        }
        void 处理分部分项HTF(Dwgc f)
        {
            foreach (var fbdata in f.ListFbfx)
            {
                foreach (var qddata in fbdata.Children)
                {
                    // Keys are copied to a list first because the loop writes back into the same
                    // dictionary while iterating.
                    foreach (string key in qddata.DicData.Keys.ToList())
                    {
                        string value = qddata.DicData[key];
                        if (value != null && value.StartsWithEx(SpecialMark))
                        {
                            value = value.Substring(SpecialMark.Length);
                            string[] sf = value.Split(',');
                            if (sf[0] == "工程文件")
                            {
                                // Mark + "工程文件,A,B" becomes GetKeyString(f, "A", "B"); with any
                                // part count other than three the last argument is "".
                                qddata.DicData[key] = db.GetKeyString(f, sf[1], sf.Length == 3 ? sf[2] : "");
                            }
                            else
                            {
                                // Mark + "A" becomes GetKeyString(qddata, "A", ""); mark + "A,B"
                                // passes "B", and more parts fall back to "".
                                qddata.DicData[key] = db.GetKeyString(qddata, sf[0], sf.Length == 2 ? sf[1] : "");
                            }
                        }
                    }
                }
            }
        }
    }
}
