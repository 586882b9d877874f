/*
 * After the base import step, does two follow-up passes. The first goes through the summary rows
 * and, by each row's BDF value, numbers section rows, adds a measure row holding a summed amount,
 * or numbers other-item rows, all as "Xh-n". The second, for category 3 only, flags one "原始"
 * resource row per bill item.
 */
using System;
using System.Data;
using DataBaseInterFace.Model;
using System.Transactions;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Linq;
namespace Alvorio.ImportMem
{
    public class Import_EEDS20 : Import
    {
        /// <summary>
        /// 读取数据库后执行业务逻辑
        /// </summary>
        /// <param name="gc"></param>
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            YiJiWeiChuLi(gc);
            BuChongBiandongMingxi(gc);
        }

        /// <summary>
        /// 一级未处理的统计表，进行转移
        /// </summary>
        /// <param name="f"></param>
        private void YiJiWeiChuLi(Dwgc f)
        {
            foreach (QingBiaoData o in f.ListDwhz)
            {
                //默认分布编号
                int TempFBXH = 1;
                if (o.DicData["BDF"] == "分布")
                {
                    foreach (QingBiaoData s in f.ListFbfx.Where(q => q.DataType == EnumDataType.FenBu))
                    {
                        s.DicData.Add("FBBH", o.Xh + "-" + TempFBXH++);
                    }
                }
                else if (o.DicData["BDF"] == "造价测算")
                {

                    decimal Zjsum = 0;
                    // Only rows whose Zjlb is "6" are summed.
                    foreach (QingBiaoData s in dataFun.GetDataList_Lambda(f, EnumDataType.ZjCs))
                    {
                        if (s.DicData["Zjlb"] == "6")
                        {
                            // An empty Zhj counts as zero; for example "10", "" and "2.5" sum to
                            // 12.5.
                            Zjsum += Convert.ToDecimal(s.DicData["Zhj"] == "" ? "0" : s.DicData["Zhj"]);
                        }
                    }

                    // One new measure row is added per matching summary row; since the counter is
                    // fresh, it is always numbered "Xh-1".
                    QingBiaoData tempS = new QingBiaoData();
                    tempS.DicData.Add("FBBH", o.Xh + "-" + TempFBXH++);
                    tempS.DicData.Add("Csxm", "专项费用");
                    tempS.DicData.Add("Csje", Zjsum.ToString());
                    tempS.DicData.Add("Csxmbh", "26");
                    f.ListCsxm.Add(tempS);


                }
                else if (o.DicData["BDF"] == "其他项目")
                {
                    foreach (QingBiaoData s in dataFun.GetDataList_Lambda(f, EnumDataType.Qtxm))
                    {
                        // Rows with Xmlb "05" or "06" keep their Fbbh and do not use up a number.
                        if (s.Xmlb != "05" && s.Xmlb != "06")
                        {
                            s.DicData["Fbbh"] = o.Xh + "-" + TempFBXH++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 对变动明细进行一些处理
        /// </summary>
        /// <param name="f"></param>
        private void BuChongBiandongMingxi(Dwgc f)
        {
            if (f.Lb == 3)
            {
                // Union drops duplicate items, so a bill item found in both lists is processed
                // once.
                foreach (QingBiaoData o in f.ListFbfx.Union(f.ListCsxm).Where(s => s.DataType == EnumDataType.QingDan))
                {
                    if (o.ListRcj != null)
                    {
                        if (o.ListRcj.Where(s => s.DicData["Bdlb"] == "原始").Count() > 0)
                        {
                            // The last "原始" row in list order is the one marked IsNew = "Y".
                            o.ListRcj.Where(s => s.DicData["Bdlb"] == "原始").LastOrDefault().DicData.Add("IsNew", "Y");
                        }
                    }
                }
            }
        }
    }
}
