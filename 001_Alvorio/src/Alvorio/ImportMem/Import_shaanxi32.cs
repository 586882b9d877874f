/*
 * Tags each unit summary row of a project with a "海域青岛" category and a "清标1类型" value. A first pass
 * records which of four categories are absent from ListDwhz. A second pass picks each row's tag
 * from those absence flags and the row's own Fylb, and the provisional amount from ListGfsj fills
 * "清标1类型" in one case. The tagging runs before the base class's delayed initialisation.
 */
using System.Linq;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// 陕西32号文
    /// </summary>
    public class Import_shaanxi32 : Import
    {
        /// <summary>
        /// 初始化延时加载数据
        /// </summary>
        /// <param name="gc"></param>
        protected override void InitDelayData(Dwgc gc)
        {
            // The tags are set before the base initialisation runs.
            InitDwfx(gc);
            base.InitDelayData(gc);
        }

        /// <summary>
        /// 初始化单位附材
        /// </summary>
        /// <param name="f"></param>
        private void InitDwfx(Dwgc f)
        {
            // Each flag stays true only if no row in ListDwhz has the matching category.
            bool bHY = true, bAmendHY = true, bQD = true, bAmendQD = true;

            foreach (QingBiaoData data in f.ListDwhz)
            {
                if (data.Fylb == "海域")
                {
                    bHY = false;
                }
                else if (data.Fylb == "修正海域")
                {
                    bAmendHY = false;
                }
                else if (data.Fylb == "青岛")
                {
                    bQD = false;
                }
                else if (data.Fylb == "修正青岛")
                {
                    bAmendQD = false;
                }
            }

            //取得暂定金额
            QingBiaoData dataZDJE = f.ListGfsj.FirstOrDefault(p => p.Fylb == "甲供企标工程预算文件造价");
            // Empty string when ListGfsj has no matching row.
            string strZDJE = dataZDJE == null ? "" : dataZDJE.Hj.ToString();

            // The flags need the whole first pass, so tagging is a separate loop. Branches are
            // tested in order and the first match wins. For example, with no "海域" row bHY is true,
            // so a "修正青岛" row gets "金额" in the first branch and never reaches the last one.
            foreach (QingBiaoData data in f.ListDwhz)
            {
                data.DicData.Add("清标1类型", "");
                if (bHY && data.Fylb == "修正青岛")
                {
                    data.DicData.Add("海域青岛", "金额");
                }
                else if (!bHY && data.Fylb == "青岛")
                {
                    data.DicData.Add("海域青岛", "金额");
                }
                else if (bAmendHY && data.Fylb == "修正海域")
                {
                    data.DicData.Add("海域青岛", "递补");
                }
                else if (!bAmendHY && data.Fylb == "海域")
                {
                    data.DicData.Add("海域青岛", "递补");
                }
                else if (bQD && data.Fylb == "人工费余额")
                {
                    data.DicData.Add("海域青岛", "缩减");
                }
                else if (!bQD && data.Fylb == "缩减金额")
                {
                    data.DicData.Add("海域青岛", "缩减");
                }
                else if (bAmendQD && data.Fylb == "不缩减金额")
                {
                    data.DicData.Add("海域青岛", "指标递增");
                }
                else if (!bAmendQD && data.Fylb == "修正青岛")
                {
                    data.DicData.Add("海域青岛", "指标递增");
                    // Only this branch replaces the empty "清标1类型" with the provisional amount.
                    data.DicData["清标1类型"] = strZDJE;
                }
                else
                {
                    // Every row gets both keys, with an empty tag when no case applies.
                    data.DicData.Add("海域青岛", "");
                }
            }
        }
    }
}
