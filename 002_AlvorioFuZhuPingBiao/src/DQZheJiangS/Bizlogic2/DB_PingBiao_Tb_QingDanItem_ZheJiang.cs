/*
 * Computes a value for one section from its bill items and saves it, with the ratio used, as
 * extension values of that section. GetBphCuoShiCalcuate stores the ratio, sums Column5 over
 * selected item types, compares the sum with a second value from the same row, and saves either
 * the sum or zero as ValueBFB3.
 */
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.Global;
using System;
using System.Data;
namespace Alvorio.FuZhu.PingBiao.DQZheJiangS.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_ZheJiang
    {
        private DBOperateBase dbOperate;
        private DB_PingBiao_BiaoDuan biaoDuan;
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid,decimal BphCuoShiBJRatio)
        {
            string str = "";
            try
            {
                // The ratio is saved before the query runs, so it stays stored even if a later
                // step throws.
                this.biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBJRatio", BphCuoShiBJRatio.ToString());
                string sql = "";
                // Doubling single quotes lets the GUID sit inside the quoted SQL literal; a null
                // GUID is joined as empty text.
                string safeGuid = BiaoDuanGuid == null ? null : BiaoDuanGuid.Replace("'", "''");
                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    // Unlike the Sqlite query, this one also skips rows whose column4 matches the
                    // exclusion pattern.
                    sql = string.Concat("SELECT top 1    sum(convert(float,Column5)) from Tb_QingDanItem where   (Type= '2' or Type='1' or  Type='A'  OR (Type= 'G' and C4 like '%甲供%')or  Type='3') and biaoduanguid='",safeGuid,"' and column4 not like '%暂列%'");
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    sql = string.Concat("SELECT  sum(Cast(Column5 AS float)) from Tb_QingDanItem where   (Type= '2' or Type='1' or  Type='A'  OR (Type='G' and C4 like '%甲供%') or Type='3') and biaoduanguid='",safeGuid,"'");
                }
                DataView dataView = this.dbOperate.ExecuteDataView(sql);
                decimal num = new decimal();
                // A sum over no matching rows comes back empty, which leaves num at zero.
                if (dataView.Count != 0 && dataView[0][0].ToString() != "")
                {
                    num = Convert.ToDecimal(dataView[0][0].ToString());
                }
                decimal num1 = decimal.One;
                if (dataView.Count != 0 && dataView[0][1].ToString() != "")
                {
                    num1 = Convert.ToDecimal(dataView[0][1].ToString());
                }
                decimal num2 = new decimal();
                // With num 90, num1 100 and ratio 0.05, the gap is 10/100 = 0.1, which exceeds the
                // ratio, so the result is 90; at ratio 0.2 it stays 0.
                if (Math.Abs(num1 - num) / num1 > BphCuoShiBJRatio)
                {
                    num2 = num2 + num;
                }
                this.biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "ValueBFB3", num2.ToString());
                str = num2.ToString();
            }
            catch (Exception exception)
            {
                throw exception;
            }
            return str;
        }
        public DB_PingBiao_Tb_QingDanItem_ZheJiang()
        {
            this.dbOperate = new DBOperateBase();
            this.biaoDuan = new DB_PingBiao_BiaoDuan();
        }
    }
}
