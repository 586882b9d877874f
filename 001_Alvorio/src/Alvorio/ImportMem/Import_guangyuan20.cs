/*
 * After the base delayed initialization, this fills a "bbs" entry on each construction or
 * installation list row in ListQtxmEx. The value is the distinct "bbz" values taken from the
 * children of the list item with the same Bh. A Bh-to-text map is built first from the QingDan
 * rows of ListFbfx and then from those of ListCsxm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data.Odbc;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_guangyuan20 : Import
    {


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc Gc)
        {
            base.InitDelayData(Gc);
            InitDelayDataRemote_guangyuan20(Gc);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitDelayDataRemote_guangyuan20(Dwgc Gc)
        {

            #region 查找切割
            List<QingBiaoData> ListQtxm = Gc.ListQtxmEx.Where(o => o.DataType == EnumDataType.Jzgcqd || o.DataType == EnumDataType.Azgcqd).ToList();
            Dictionary<string, string> Mapping = new Dictionary<string, string>();
            List<string> ListTmpStr = new List<string>();

            // The whole pass runs only if the first filtered row has a "dgmfbh" key, and an empty
            // list skips it.
            if (ListQtxm.Count > 0 && ListQtxm[0].DicData.ContainsKey("dgmfbh"))
            {
                #region 分部分项工程量清单

                foreach (QingBiaoData row in Gc.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan))
                {
                    ListTmpStr = new List<string>();
                    // The first item seen for a Bh wins, so a ListFbfx item shadows a ListCsxm
                    // item with the same Bh.
                    if (!Mapping.ContainsKey(row.Bh))
                    {
                        foreach (QingBiaoData row2 in row.Children)
                        {
                            // Values are kept distinct in first-seen order and joined with a
                            // full-width comma. For example, children with bbz values "A", "B",
                            // "A" give "A，B".
                            if (!ListTmpStr.Contains(row2.DicData["bbz"])) { ListTmpStr.Add(row2.DicData["bbz"]); }
                        }

                        Mapping.Add(row.Bh, string.Join("，", ListTmpStr.ToArray()));
                    }
                }

                #endregion

                #region 措施项目

                foreach (QingBiaoData row in Gc.ListCsxm.Where(o => o.DataType == EnumDataType.QingDan))
                {
                    ListTmpStr = new List<string>();
                    if (!Mapping.ContainsKey(row.Bh))
                    {
                        foreach (QingBiaoData row2 in row.Children)
                        {
                            if (!ListTmpStr.Contains(row2.DicData["bbz"])) { ListTmpStr.Add(row2.DicData["bbz"]); }
                        }

                        Mapping.Add(row.Bh, string.Join("，", ListTmpStr.ToArray()));
                    }
                }

                #endregion

                foreach (QingBiaoData row in ListQtxm)
                {
                    #region 计算增加字段
                    string str = "";
                    // When the Bh has no map entry, TryGetValue sets str to null, so "bbs" is
                    // stored as null, not "".
                    Mapping.TryGetValue(row.Bh, out str);
                    row.DicData.Add("bbs", str);
                    #endregion
                }
            }

            #endregion
        }
    }
}
