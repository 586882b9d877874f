/*
 * After the base delayed load of a Dwgc whose Lb is 3, moves every ListRcjhzMx row that has a
 * DwgcColName_Lb key out of that list. Each one is re-created as a child of the first ListQtxmEx
 * row with DataType Jrg and the GF category, and its values are copied under Qtxm and Gfsj keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DataBaseInterFace.Model;
using System.Collections.Concurrent;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// 数据导入（GsDx计量导入）10版本计量支付对下
    /// </summary>
    public class Import_gsdx10 : Import
    {
        private DataBaseInterFace.DataCommon dataFun = new DataBaseInterFace.DataCommon();
        protected override void InitDelayData(DataBaseInterFace.Model.Dwgc gc)
        {
            base.InitDelayData(gc);

             _DrawListRcjh_qtxmMX_j(gc);


        }
       
        /// <summary>
        /// 生成每日工程进展情况统计的材料信息
        /// </summary>
        private void _DrawListRcjh_qtxmMX_j(DataBaseInterFace.Model.Dwgc f)
        {
            if (f.Lb != 3) return;
            // An alias of f.ListRcjhzMx, so the removals below change the Dwgc's own list.
            System.Collections.Generic.List<DataBaseInterFace.Model.QingBiaoData> listRcjhzmx = f.ListRcjhzMx;
            var sheng = f.ListQtxmEx.FirstOrDefault(o => o.DataType == EnumDataType.Jrg && ConstMy.FeiyongLeibie_GF.Equals(o.Lb));
            // ToList takes a snapshot of the matches first, because removing rows from a List
            // while enumerating the query over it directly would throw.
            foreach (var e in (from o in listRcjhzmx
                              where o.DicData.ContainsKey(ConstMy.DwgcColName_Lb)
                              select o).ToList())
            {
                listRcjhzmx.Remove(e);
                DataBaseInterFace.Model.QingBiaoData qtxm_mx = new DataBaseInterFace.Model.QingBiaoData();

                qtxm_mx.DicData.Add(ConstMy.Qtxm_Xm, e.DicData[ConstMy.Qtxm_Xm]);
                qtxm_mx.DicData.Add(ConstMy.Qtxm_Bm, e.DicData[ConstMy.Rcjhzmx_Bm]);
                qtxm_mx.DicData.Add(ConstMy.Gfsj_Mc, e.DicData[ConstMy.Rcjhzmx_Mc]);
                qtxm_mx.DicData.Add(ConstMy.Qtxm_Dw, e.DicData[ConstMy.Rcjhzmx_Dw]);
                qtxm_mx.DicData.Add(ConstMy.Qtxm_Dj, e.DicData[ConstMy.Rcjhzmx_Dj]);
                qtxm_mx.DicData.Add(ConstMy.Qtxm_Sl, e.DicData[ConstMy.Rcjhzmx_Sl]);
                // The row total Rcjhzmx_Hj is stored under Gfsj_Sl and the name under Gfsj_Mc, not
                // under Qtxm keys.
                qtxm_mx.DicData.Add(ConstMy.Gfsj_Sl, e.DicData[ConstMy.Rcjhzmx_Hj]);
                qtxm_mx.DicData.Add(ConstMy.Qtxm_Bz, e.DicData[ConstMy.Qtxm_Bz]);
                qtxm_mx.DicData.Add(ConstMy.DwgcColName_Lb, e.DicData[ConstMy.DwgcColName_Lb]);
                sheng.Children.Add(qtxm_mx);
            }
        }



        public Import_gsdx10()
        {
          


        }
       
    }
}
