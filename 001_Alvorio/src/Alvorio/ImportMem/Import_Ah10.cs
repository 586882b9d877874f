/*
 * After the base delayed load of a Dwgc, numbers the rows that hang under each entry of its
 * ListDwhz table and builds extra summary rows. The fee category column of each entry picks what
 * gets numbered: FenBu rows of ListFbfx, ZjCs rows, Qtxm rows, or new rows appended to ListGfsj.
 * Each number is the entry's Xh followed by a counter that restarts at 1 for every entry.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using DataBaseInterFace.Model;
using System.Collections.Concurrent;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// Import_Ah（工程进度计量）
    /// </summary>
    public class Import_Ah10 : Import
    {

        /// <summary>
        /// Runs the base initialisation first, so the lists read below are already filled before
        /// they are numbered.
        /// </summary>
        protected override void InitDelayData(DataBaseInterFace.Model.Dwgc gc)
        {
            base.InitDelayData(gc);

            _InitFbfx_Tzhjdy(gc);


        }
        /// <summary>
        /// 加载后，初始化投资汇总分摊表
        /// </summary>
        private void _InitFbfx_Tzhjdy(DataBaseInterFace.Model.Dwgc f)
        {
            foreach (DataBaseInterFace.Model.QingBiaoData tzhuizongFt in f.ListDwhz)
            {
                // The counter restarts for each summary entry and is joined as plain text: with Xh
                // "2" the child rows become "21", "22", "23", and a tenth child gives "210".
                int n1 = 1;
                if (tzhuizongFt.DicData[ConstMy.FylbColName] == ConstMy.FeiyongLeibie_JRG)
                {
                    // Only FenBu rows are numbered here; rows of other data types in ListFbfx get
                    // no Fbfx_Xh.
                    foreach (var o in f.ListFbfx.Where(o => o.DataType == EnumDataType.FenBu))
                    {
                        o.DicData.Add(ConstMy.Fbfx_Xh, tzhuizongFt.Xh + "" + n1++);
                    }
                }
                else if (tzhuizongFt.DicData[ConstMy.FylbColName] == ConstMy.FeiyongLeibie_GF)
                {
                    foreach (var o in dataFun.GetDataList_Lambda(f, EnumDataType.ZjCs))
                    {
                        o.DicData[ConstMy.RcfVsZbf_Xh] = tzhuizongFt.Xh + "" + n1++;
                    }
                }
                else if (tzhuizongFt.DicData[ConstMy.FylbColName] == ConstMy.FeiyongLeibie_GC)
                {

                    // gczj sums the Gfsj_Sl values of the five listed categories; an empty Sl
                    // counts as 0, while other non-numeric text makes Convert.ToDecimal throw.
                    decimal gczj = 0;
                    string jk_je1 = "", jk_zb = "", qt_mc = "", qt_je1 = "";
                    bool hasJk = false, hasQt = false;
                    foreach (var o in dataFun.GetDataList_Lambda(f, EnumDataType.Gfsj))
                    {
                        if (o.DicData[ConstMy.FylbColName] == ConstMy.Gfsj_Lb_Wcl
                            || o.DicData[ConstMy.FylbColName] == ConstMy.Gfsj_Lb_Blf
                            || o.DicData[ConstMy.FylbColName] == ConstMy.Gfsj_Lb_Wccjfpqkb
                            || o.DicData[ConstMy.FylbColName] == ConstMy.Gfsj_Lb_Qfzjsysxq
                            || o.DicData[ConstMy.FylbColName] == ConstMy.Gfsj_Lb_Ysbjifzdt) gczj += Convert.ToDecimal(o.DicData[ConstMy.Gfsj_Sl] == "" ? "0" : o.DicData[ConstMy.Gfsj_Sl]);
                        else if (o.DicData[ConstMy.FylbColName] == ConstMy.Gfsj_Lb_JiaKgzt)
                        {
                            // If several rows have this category, the last one wins, because each
                            // match overwrites jk_je1 and jk_zb.
                            jk_je1 = o.DicData[ConstMy.Gfsj_Mc];
                            jk_zb = o.DicData[ConstMy.Gfsj_Sl];
                            hasJk = true;

                        }
                        else if (o.DicData[ConstMy.FylbColName] == ConstMy.Gfsj_Lb_HeBingYuQi)
                        {
                            qt_mc = o.DicData[ConstMy.Gfsj_Mc];
                            qt_je1 = o.DicData[ConstMy.Gfsj_Sl];
                            hasQt = true;
                        }
                    }


                    {

                        {


                            // The total row is appended even when gczj stays 0; the JiaKgzt and
                            // HeBingYuQi rows follow only if such a row was found. With Xh "3" the
                            // total is "31", then "32" and "33", or "32" for the HeBingYuQi row
                            // when no JiaKgzt row exists.
                            var s = new DataBaseInterFace.Model.QingBiaoData();
                            s.DicData.Add(ConstMy.BnFbfx_Xh, tzhuizongFt.Xh + "" + n1++);
                            s.DicData.Add(ConstMy.Fbfx_Xm, ConstMy.Fbfx_Xm_ReeXx);
                            s.DicData.Add(ConstMy.BnFbfx_Bm, gczj.ToString());
                            s.DicData.Add(ConstMy.BnFbfx_Bz, ConstMy.Fbfx_Xmlx_ReeXx_Name1);
                            f.ListGfsj.Add(s);
                        }

                        if (hasJk)
                        {
                            var s = new DataBaseInterFace.Model.QingBiaoData();
                            s.DicData.Add(ConstMy.BnFbfx_Xh, tzhuizongFt.Xh + "" + n1++);
                            s.DicData.Add(ConstMy.Fbfx_Xm, jk_je1);
                            s.DicData.Add(ConstMy.BnFbfx_Bm, jk_zb);
                            s.DicData.Add(ConstMy.BnFbfx_Bz, ConstMy.Fbfx_Xmlx_ReeXx_Name2);
                            f.ListGfsj.Add(s);
                        }
                        if (hasQt)
                        {
                            var s = new DataBaseInterFace.Model.QingBiaoData();
                            s.DicData.Add(ConstMy.BnFbfx_Xh, tzhuizongFt.Xh + "" + n1++);
                            s.DicData.Add(ConstMy.Fbfx_Xm, qt_mc);
                            s.DicData.Add(ConstMy.BnFbfx_Bm, qt_je1);
                            s.DicData.Add(ConstMy.BnFbfx_Bz, ConstMy.Fbfx_Xmlx_ReeXx_Name4);
                            f.ListGfsj.Add(s);
                        }
                    }

                }
                else if (tzhuizongFt.DicData[ConstMy.FylbColName] == ConstMy.FeiyongLeibie_QTXM)
                {
                    // Assigns Qtxm_Xh through the indexer, so any earlier value is overwritten, in
                    // the order GetDataList_Lambda returns the rows.
                    foreach (var o in dataFun.GetDataList_Lambda(f, EnumDataType.Qtxm))
                    {
                        o.DicData[ConstMy.Qtxm_Xh] = tzhuizongFt.Xh + "" + n1++;
                    }
                }
            }
        }
    }



}
