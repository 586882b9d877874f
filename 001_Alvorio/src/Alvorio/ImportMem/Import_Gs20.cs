/*
 * After the base delayed load, adjusts a Dwgc by its Lb: at Lb 1 its ListQtxx rows move into the
 * shared xmData.QtxxList, and at Lb 3 ListQtxm rows with an empty Qtxm_Xm are dropped; other
 * levels are left unchanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using DataBaseInterFace.Model;
using System.Collections.Concurrent;


namespace Alvorio.ImportMem
{
    /// <summary>
    /// 数据导入（GsZyw计量导入）20版本计量支付对内
    /// </summary>
    public class Import_gs20 : Import
    {
        private DataBaseInterFace.DataCommon dataFun = new DataBaseInterFace.DataCommon();
        protected override void InitDelayData(DataBaseInterFace.Model.Dwgc gc)
        {
            base.InitDelayData(gc);

            _DrawListRcjh_qtxmMX_j(gc);


            _DrawListRcjh_qtxmMX_Gszyw(gc);



        }


        /// <summary>
        /// 项目层级时，把其他信息转存到项目数据中
        /// </summary>
        private void _DrawListRcjh_qtxmMX_j(DataBaseInterFace.Model.Dwgc f)
        {

            if (f.Lb != 1) return;

            // ToList copies the rows into a new list first, so clearing ListQtxx afterwards still
            // leaves xmData.QtxxList filled.
            xmData.QtxxList = f.ListQtxx.ToList();
            f.ListQtxx.Clear();

        }



        /// <summary>
        /// 移除名称为空的其他项目
        /// </summary>
        private void _DrawListRcjh_qtxmMX_Gszyw(DataBaseInterFace.Model.Dwgc f)
        {
            if (f.Lb != 3) return; //20版本只取建设预算，不取其他

            f.ListQtxm.RemoveAll(o => "".Equals(o.DicData[ConstMy.Qtxm_Xm]));

        }





    }
}
