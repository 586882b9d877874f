/*
 * Computes NingXia bid-imbalance figures for a bid section and writes each result into the
 * section's extension values. GetBphCuoShiCalcuate reads the first distinct priced row and a
 * second query's filtered values, compares the two adjusted prices against a ratio, and stores and
 * returns the total. SetBphBJCompareRatio divides the per-division average by the first global
 * control-price entry. Both write through the same DB_PingBiao_BiaoDuan helper and rethrow
 * failures.
 */
using System;
using System.Data;
using System.Linq;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;
using CalroVo.Bizlogic.QingBiaoModel;

namespace Alvorio.FuZhu.PingBiao.DQNingXia.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_NingXia
    {
        /// <summary>
        /// bt runs the SQL queries and bd writes bid-section extension values; the constructor
        /// creates one of each for every instance.
        /// </summary>
        DBOperateBase bt = null;
        DB_PingBiao_BiaoDuan bd = null;
        public DB_PingBiao_Tb_QingDanItem_NingXia()
        {
            bt = new DBOperateBase();
            bd = new DB_PingBiao_BiaoDuan();
        }
        /// <summary>
        /// 计算措施费不平衡结果
        /// </summary>
        /// <param name="BiaoDuanGuid">标段Guid</param>
        /// <param name="BphCuoShiBJRatio">比较比例</param>
        /// <returns>计算结果</returns>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            string cmd = "";
            try
            {
                // The ratio is saved before any query runs, so it is kept even if a later step
                // throws.
                bd.SetBiaoDuanExtValue(BiaoDuanGuid, "bphcuoshibjratio", BphCuoShiBJRatio.ToString());
                // Null becomes empty and single quotes are doubled, so the guid can sit inside the
                // quoted SQL literal.
                string guid = (BiaoDuanGuid ?? "").Replace("'", "''");
                // Only Access2007 and Sqlite build a query here; the two differ only in the view
                // name.
                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    cmd = @" select distinct fenbumingcheng,danweimingcheng,danjia 
                    from V_PingBiao_Tb_QingDanItem_Json where biaoduanguid='" + guid + @"'
                    and danjia <>'' and danjia <> '0'";
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    cmd = @" select distinct fenbumingcheng,danweimingcheng,danjia 
                    from V_PingBiao_Tb_QingDanItem_Json_V where biaoduanguid='" + guid + @"'
                    and danjia <>'' and danjia <> '0'";
                }

                DataView dataView = (DataView)bt.ExecuteDataView(cmd);
                // With no rows or an empty price, setvalue stays 1 and danjia stays 0.
                decimal setvalue = 1;
                decimal danjia = 0;
                decimal totalvaesult = 0;
                // Only the first distinct row is read; its price column (column 2) goes to danjia
                // and setvalue.
                if (dataView.Count > 0 && dataView[0][2].ToString() != "")
                {
                    danjia = Convert.ToDecimal(dataView[0][2].ToString());
                }
                if (dataView.Count > 0 && dataView[0][2].ToString() != "")
                {
                    setvalue = Convert.ToDecimal(dataView[0][2].ToString());
                }

                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    cmd = "[unreadable]" + guid + "[unreadable]";
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    cmd = "[unreadable]" + guid + "[unreadable]";
                }

                // The same result set is filtered twice; the first filtered value adjusts danjia,
                // the second adjusts setvalue.
                DataView dataViewCuoShi = (DataView)bt.ExecuteDataView(cmd);
                dataViewCuoShi.RowFilter = "[unreadable]";
                if (dataViewCuoShi.Count > 0 && dataViewCuoShi[0][0].ToString() != "")
                {
                    danjia -= Convert.ToDecimal(dataViewCuoShi[0][0].ToString());
                }
                dataViewCuoShi.RowFilter = "[unreadable]";
                if (dataViewCuoShi.Count > 0 && dataViewCuoShi[0][0].ToString() != "")
                {
                    setvalue -= Convert.ToDecimal(dataViewCuoShi[0][0].ToString());
                }

                // Relative gap against setvalue, e.g. setvalue 100 and danjia 80 give 0.2; a
                // setvalue of 0 makes the division throw DivideByZeroException.
                decimal pp1 = Math.Abs(setvalue - danjia) / setvalue;//差异
                // With a ratio of 0.15 the 0.2 gap exceeds it and the total becomes 80; with 0.25
                // the total stays 0.
                if (pp1 > BphCuoShiBJRatio)
                {
                    totalvaesult += danjia;
                }
                // The total is stored and also returned as its string form.
                bd.SetBiaoDuanExtValue(BiaoDuanGuid, "[unreadable]", totalvaesult.ToString());
                cmd = totalvaesult.ToString();
                return cmd;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Example: an average of 120 and a first entry of "100" store "1.2".
        /// </summary>
        public void SetBphBJCompareRatio(string BiaoDuanGuid)
        {
            string result = "";
            try
            {
                // The first entry is used when the list holds any items; otherwise
                // an empty value is stored.
                if (GlobalQingBiao.gDate.listKzjBj_TbZj.Count > 0)
                {
                    result = GlobalQingBiao.gDate.listKzjBj_TbZj[0];
                }
                // The raw entry is written first, so if the later conversion or division throws
                // (entry "0" or non-numeric), that raw value remains stored.
                bd.SetBiaoDuanExtValue(BiaoDuanGuid, "bphbjcompareratio", result);
                // An empty entry, including an empty list, ends here with an empty value stored.
                if (result == "")
                {
                    return;
                }
                decimal a = Convert.ToDecimal(new DB_PingBiao_Tb_QingDanItem().GetBphFenBuBJ(BiaoDuanGuid));
                decimal b = Convert.ToDecimal(result);
                result = (a / b).ToString();
                bd.SetBiaoDuanExtValue(BiaoDuanGuid, "bphbjcompareratio", result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
