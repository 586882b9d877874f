/*
 * Computes a section's final price figure from summed bid-item prices. It first records the chosen
 * ratio, then sums Bac2Price and Bac1Price over qualifying Tb_QingDanItem rows, and keeps the Bac2
 * total only when it departs from the Bac1 total by more than that ratio. The ratio and the result
 * are both written back as section extended values through BiaoDuan, while the query runs through
 * DBOperate; the constructor creates both helpers.
 */
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.Global;
using System;
using System.Data;

namespace Alvorio.FuZhu.PingBiao.DQShanDongS.Bizlogic2
{
    public partial class DB_PingBiao_Tb_QingDanItem_ShanDong
    {
        private DBOperateBase DBOperate;
        private DB_PingBiao_BiaoDuan BiaoDuan;

        /// <summary>
        /// 获取错视最终底标价
        /// </summary>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            string BphCuoShiCalcuate = "";
            try
            {
                //记录错视最终比例
                BiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBJRatio", BphCuoShiBJRatio.ToString());
                // Doubling single quotes lets the GUID sit inside the quoted SQL literal; a null
                // GUID becomes an empty string.
                string SafeBiaoDuanGuid = (BiaoDuanGuid ?? "").Replace("'", "''");
                string sql = "";
                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    // Sums only rows with InputOK=1 and a non-empty FaxDate whose CreateDate
                    // (first 19 characters) and FaxTime differ by zero minutes.
                    sql = "select sum(Bac2Price),sum(Bac1Price) from Tb_QingDanItem where BiaoDuanGuid='" + SafeBiaoDuanGuid + "' and InputOK=1 and " +
                        "(FaxDate Is Not Null And FaxDate<>'' and (DateDiff('n',Left(CreateDate,19),FaxTime) = 0))";
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    sql = "select sum(Bac2Price),sum(Bac1Price) from Tb_QingDanItem where BiaoDuanGuid='" + SafeBiaoDuanGuid + "' and InputOK=1 and " +
                        "(FaxDate Is Not Null And FaxDate<>'' and (datepart('n', left(CreateDate,19)-FaxTime) = 0))";
                }
                DataView dvBac1Bac2 = DBOperate.ExecuteDataView(sql);
                decimal Bac2Price = 0;
                if (dvBac1Bac2.Count != 0)
                {
                    if (dvBac1Bac2[0][0].ToString() != "")
                    {
                        Bac2Price = Convert.ToDecimal(dvBac1Bac2[0][0].ToString());
                    }
                }
                // Bac1Price starts at 1, not 0, so an empty result set or a null sum still leaves
                // a nonzero divisor below.
                decimal Bac1Price = 1;
                if (dvBac1Bac2.Count != 0)
                {
                    if (dvBac1Bac2[0][1].ToString() != "")
                    {
                        Bac1Price = Convert.ToDecimal(dvBac1Bac2[0][1].ToString());
                    }
                }
                decimal CuoShiPrice = 0;
                // Relative gap against the Bac1 total: with Bac1=100, Bac2=80 and ratio 0.1,
                // |100-80|/100 = 0.2 > 0.1, so the result is 80; with ratio 0.3 it stays 0.
                if (Math.Abs(Bac1Price - Bac2Price) / Bac1Price > BphCuoShiBJRatio)
                {
                    CuoShiPrice = CuoShiPrice + Bac2Price;
                }
                BiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiCalcuate", CuoShiPrice.ToString());
                BphCuoShiCalcuate = CuoShiPrice.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return BphCuoShiCalcuate;
        }

        public DB_PingBiao_Tb_QingDanItem_ShanDong()
        {
            DBOperate = new DBOperateBase();
            BiaoDuan = new DB_PingBiao_BiaoDuan();
            GBNqBllPpkUBX2fcwrc(this);
        }
    }
}
