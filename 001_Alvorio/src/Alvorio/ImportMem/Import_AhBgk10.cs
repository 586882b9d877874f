/*
 * After the base delayed load, gives the ListDwhz entries of a Dwgc whose Lb is 3 a running
 * BnFbfx_Xh3 number.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using DataBaseInterFace.Model;
using System.Collections.Concurrent;


namespace Alvorio.ImportMem
{
    public class Import_AhBgk10 : Import
    {

        protected override void InitDelayData(DataBaseInterFace.Model.Dwgc gc)
        {
            base.InitDelayData(gc);

            _InitFbfx_Tzhuizong(gc);

        }

        /// <summary>
        /// 加载后，初始化投资汇总分摊表
        /// </summary>
        private void _InitFbfx_Tzhuizong(DataBaseInterFace.Model.Dwgc f)
        {


            if (f.Lb != 3) return;

            // One counter spans the whole list: entries in any of the seven listed categories get
            // "1", "2", and so on in list order, and entries in other categories are skipped
            // without using a number.
            int n1 = 1;
            foreach (var o in f.ListDwhz.Where(o =>
                ConstMy.FeiyongLeibie_GC.Equals(o.Fylb)
                || ConstMy.FeiyongLeibie_GF.Equals(o.Fylb)
                || ConstMy.FeiyongLeibie_JRG.Equals(o.Fylb)
                || ConstMy.FeiyongLeibie_QTXM.Equals(o.Fylb)
                || ConstMy.FeiyongLeibie_ZT.Equals(o.Fylb)
                || ConstMy.FeiyongLeibie_YBF.Equals(o.Fylb)
                || ConstMy.FeiyongLeibie_ZB.Equals(o.Fylb)
                ))
            {



                o.DicData.Add(ConstMy.BnFbfx_Xh3, n1++.ToString());
            

            }
        }

     
      





    }
}
