/*
 * Runs one extra pass after the base delayed-data setup that attaches selected bill items to a
 * second parent node as well. For each FenBu entry in ListFbfx whose TEXTN21 is "1", each QingDan
 * child with TEXTN13 "1" whose TEXTN7 equals some entry's Bh is added to that entry's
 * OtherChildren, first getting a TEXTN10 product text when TEXTN19 is "1".
 */
using System;
using System.Linq;
using DataBaseInterFace.Model;
using DataBaseInterFace;
namespace Alvorio.ImportMem
{
    public class Import_SDGongLu31: Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            // The base setup runs first, so this pass works on whatever state the base leaves in
            // the lists.
            base.InitDelayData(gc);
            分部分项执行数量工程量(gc);
        }
        void 分部分项执行数量工程量(Dwgc f)
        {
            foreach (QingBiaoData qdbaodata in f.ListFbfx.Where(o =>o.DataType== EnumDataType.FenBu))
            {
                if (qdbaodata.DicData["TEXTN21"].ToString() == "1")
                {
                    foreach (QingBiaoData qdbaodata1 in qdbaodata.Children.Where(o => o.DataType == EnumDataType.QingDan))
                    {
                        // The TEXTN13 test does not depend on o, so it gates the whole child; Bh
                        // is matched against the child's TEXTN7 across the entire ListFbfx.
                        if (f.ListFbfx.Where(o => o.Bh == qdbaodata1.DicData["TEXTN7"] && qdbaodata1.DicData["TEXTN13"] == "1").Count() > 0)
                        {
                            if (qdbaodata1.DicData["TEXTN19"] == "1")
                            {
                                // Builds expression text, not a number: TEXTN6 "2", TEXTN5 "3" and
                                // TEXTS10 "4" give "2*3*4".
                                qdbaodata1.DicData["TEXTN10"] = qdbaodata1.DicData["TEXTN6"] + "*" + qdbaodata1.DicData["TEXTN5"] + "*" + qdbaodata1.DicData["TEXTS10"];
                            }
                            // The check above ensures a match exists, so FirstOrDefault finds an
                            // entry here; the child is not removed from its current Children.
                            f.ListFbfx.Where(o => o.Bh == qdbaodata1.DicData["TEXTN7"]).FirstOrDefault().OtherChildren.Add(qdbaodata1);

                        }
                    }
                }
            }
        }
    }
}
