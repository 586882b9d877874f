/*
 * Adds extra keyed data to the imported bid data around the base import's delayed initialization.
 * At project level, it copies the "ejxmmc" value of the first TypeA row in ListQtxmEx into the
 * tender info as "xmmc". At unit-project level, it walks the summary rows in ListDwhz and acts on
 * each row's Type. For some types it stamps sequential ids of the form Xh_n onto the matching
 * sub-part, measure or other-item rows. For the fee type it builds new total and fee rows and
 * appends them to ListGfsj.
 */
using System;
using System.Data;
using System.Linq;

using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data.Odbc;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_aq10 : Import
    {
        private const string TypeZjcs = "TYPE_ZJCS";
        private const string TypeGfsj = "TYPE_GFSJ";
        private const string TypeQtxm = "TYPE_QTXM";
        private const string KeyZjcsDwgcId = "KEY_ZJCS_DWGCID";
        private const string KeyQtxmDwgcId = "KEY_QTXM_DWGCID";
        private const string GfsjType1 = "GFSJ_TYPE_1";
        private const string GfsjType2 = "GFSJ_TYPE_2";
        private const string GfsjType3 = "GFSJ_TYPE_3";
        private const string GfsjType4 = "GFSJ_TYPE_4";
        private const string GfsjTypeZero = "GFSJ_TYPE_ZERO";
        private const string GfsjTypeA = "GFSJ_TYPE_A";
        private const string GfsjTypeB = "GFSJ_TYPE_B";
        private const string KeyGfsjMc = "KEY_GFSJ_MC";
        private const string KeyGfsjJe = "KEY_GFSJ_JE";
        private const string KeyNewXh = "KEY_NEW_XH";
        private const string KeyNewMc = "KEY_NEW_MC";
        private const string KeyNewJe = "KEY_NEW_JE";
        private const string KeyNewType = "KEY_NEW_TYPE";
        private const string NewMcTotal = "NEW_MC_TOTAL";
        private const string NewTypeTotal = "NEW_TYPE_TOTAL";
        private const string NewTypeA = "NEW_TYPE_A";
        private const string NewTypeB = "NEW_TYPE_B";

        /// <summary>
        /// Helper used only to fetch the unit project's rows of one data type inside the
        /// summary-row loop.
        /// </summary>
        DataCommon m_objdc = new DataCommon();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitDelayData(XmData xm)
        {
            // The project-level step runs before the base step, which is the reverse of the
            // unit-project overload below.
            InitDelayDataRemote_aq10(xm);
            base.InitDelayData(xm);
        }

        /// <summary>
        /// Only the first TypeA row sets "xmmc", because the ContainsKey check makes later rows
        /// leave the value as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitDelayDataRemote_aq10(XmData xm)
        {
            // 其他项目 二级项目
            foreach (QingBiaoData row in xm.xmdw.ListQtxmEx.Where(o => o.DataType == EnumDataType.TypeA))
            {
                // 项目名称
                if (!xm.Ztbxx.DicData.ContainsKey("xmmc")) { xm.Ztbxx.DicData.Add("xmmc", row.DicData["ejxmmc"].ToString()); }

            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc Gc)
        {
            // Base initialization runs first, and the summary-row pass runs after it.
            base.InitDelayData(Gc);
            InitDelayDataRemote_aq10(Gc);
        }

        // 注意 字典里没有key时候 取值会报错
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitDelayDataRemote_aq10(Dwgc Gc)
        {
            // 单位工程
            int i;
            // The counter restarts at 1 for every summary row, so ids are unique only within one
            // summary row's group. For example, a row with Xh "3" yields 3_1, 3_2 and so on. A row
            // whose Type matches no branch is skipped.
            foreach (QingBiaoData row in Gc.ListDwhz)
            {
                i = 1;
                if (row.DicData["Type"] == "1")
                {
                    //一级项目费用
                    foreach (QingBiaoData row2 in Gc.ListFbfx.Where(o => o.DataType == EnumDataType.FenBu))
                    {
                        // This branch uses Add, unlike the indexer writes in the other branches,
                        // so a FenBu row must not already carry a DwgcId key.
                        row2.DicData.Add("DwgcId", row.Xh + "_" + i++);
                    }
                }
                else if (row.DicData["Type"] == TypeZjcs)
                {
                    foreach (QingBiaoData row2 in m_objdc.GetDataList_Lambda(Gc, EnumDataType.ZjCs, null, null))
                    {
                        // The indexer assignment overwrites any id already stored under this key.
                        row2.DicData[KeyZjcsDwgcId] = row.Xh + "_" + i++;
                    }
                }
                else if (row.DicData["Type"] == TypeGfsj)
                {
                    // dJe sums the amounts of fee types 1 to 4 and ZERO. Type A and B rows are set
                    // aside to become their own output rows, and if several of one kind exist, the
                    // last one read wins.
                    decimal dJe = 0;
                    string strMcA = "";
                    string strJeA = "";
                    string strMcB = "";
                    string strJeB = "";
                    bool bHasA = false;
                    bool bHasB = false;
                    QingBiaoData rowNew;

                    foreach (QingBiaoData row2 in m_objdc.GetDataList_Lambda(Gc, EnumDataType.Gfsj, null, null))
                    {
                        string strType = row2.DicData["Type"];
                        // Types outside these lists are ignored. An amount that is not numeric
                        // makes Convert.ToDecimal throw, and the parse uses the current culture.
                        if (strType == GfsjType1 || strType == GfsjType2 || strType == GfsjType3 || strType == GfsjType4 || strType == GfsjTypeZero)
                        {
                            // An empty amount is treated as "0" before conversion.
                            dJe += Convert.ToDecimal(row2.DicData[KeyGfsjJe] == "" ? "0" : row2.DicData[KeyGfsjJe]);
                        }
                        else if (strType == GfsjTypeA)
                        {
                            strMcA = row2.DicData[KeyGfsjMc];
                            strJeA = row2.DicData[KeyGfsjJe];
                            bHasA = true;
                        }
                        else if (strType == GfsjTypeB)
                        {
                            strMcB = row2.DicData[KeyGfsjMc];
                            strJeB = row2.DicData[KeyGfsjJe];
                            bHasB = true;
                        }
                    }

                    rowNew = new QingBiaoData();
                    // The total row comes first and takes the next number, and the A and B rows
                    // follow only if they were seen. For example, with Xh "5" and amounts "100",
                    // "" and "25.5", the output is 5_1 with total 125.5, then 5_2 for A and 5_3
                    // for B. Without an A row, B would get 5_2.
                    rowNew.DicData.Add(KeyNewXh, row.Xh + "_" + i++);
                    rowNew.DicData.Add(KeyNewMc, NewMcTotal);
                    rowNew.DicData.Add(KeyNewJe, dJe.ToString());
                    rowNew.DicData.Add(KeyNewType, NewTypeTotal);
                    // The built rows are appended to ListGfsj; the source fee rows themselves are
                    // not changed.
                    Gc.ListGfsj.Add(rowNew);

                    if (bHasA)
                    {
                        rowNew = new QingBiaoData();
                        rowNew.DicData.Add(KeyNewXh, row.Xh + "_" + i++);
                        rowNew.DicData.Add(KeyNewMc, strMcA);
                        rowNew.DicData.Add(KeyNewJe, strJeA);
                        rowNew.DicData.Add(KeyNewType, NewTypeA);
                        Gc.ListGfsj.Add(rowNew);
                    }

                    if (bHasB)
                    {
                        rowNew = new QingBiaoData();
                        rowNew.DicData.Add(KeyNewXh, row.Xh + "_" + i++);
                        rowNew.DicData.Add(KeyNewMc, strMcB);
                        rowNew.DicData.Add(KeyNewJe, strJeB);
                        rowNew.DicData.Add(KeyNewType, NewTypeB);
                        Gc.ListGfsj.Add(rowNew);
                    }
                }
                else if (row.DicData["Type"] == TypeQtxm)
                {
                    foreach (QingBiaoData row2 in m_objdc.GetDataList_Lambda(Gc, EnumDataType.Qtxm, null, null))
                    {
                        // As in the direct-measure branch, the indexer overwrites any earlier id
                        // on the row.
                        row2.DicData[KeyQtxmDwgcId] = row.Xh + "_" + i++;
                    }
                }
            }
        }
    }
}
