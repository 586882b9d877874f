namespace Alvorio.FuZhu.PingBiao.MiveTro.Bizlogic2
{
    /// <summary>
    /// 广安清单比较所用的SQL片段与扩展属性名（与同目录绵阳的清单比较同一张 Tb_QingDanItem 表）
    /// </summary>
    public partial class DB_PingBiao_Tb_QingDanItem_GuangAn
    {
        /// <summary>
        /// 参照比较基准价的扩展属性名（与 DB_PingBiao_Tb_QingDanItem.GetBphBJCompareRatio 读取的同名）
        /// </summary>
        private string GetSetBphBJCompareRatio_Key1()
        {
            return "BphBJCompareRatio";
        }

        #region 获取清单比较数据
        private string GetQingDanCompareByBD_Access2007Only1()
        {
            return @"SELECT B.Tb_Code AS Tb_Code,B.Tb_Name AS Tb_Name,
                        B.Tb_DanWei AS Tb_DanWei,B.Tb_ShuLiang AS Tb_ShuLiang,
                        B.Tb_GongChengLiang AS Tb_GongChengLiang,BphInfoQC AS Tb_HeGePin,
                        bpfgrade AS Tb_LuDuChaHeValue,bpfbaseval AS Tb_JuPingYWCoef
                        FROM  [Tb_QingDanItem] B 
                    WHERE  B.Tb_BiaoDuanGuid = '";
        }

        private string GetQingDanCompareByBD_Access2007Only1_1()
        {
            return "'  and Tb_IsHeBing=0  ORDER BY B.Tb_IndexID ASC";
        }

        private string GetQingDanCompareByBD_SqliteOnly1()
        {
            return @"SELECT B.Tb_Code AS Tb_Code,B.Tb_Name AS Tb_Name,
                        B.Tb_DanWei AS Tb_DanWei,B.Tb_ShuLiang AS Tb_ShuLiang,
                        B.Tb_GongChengLiang AS Tb_GongChengLiang,BphInfoQC AS Tb_HeGePin,
                        bpfgrade AS Tb_LuDuChaHeValue,bpfbaseval AS Tb_JuPingYWCoef,Tb_IndexID
                        FROM  [Tb_QingDanItem] B 
                    WHERE  B.Tb_BiaoDuanGuid = '";
        }

        private string GetQingDanCompareByBD_SqliteOnly1_1()
        {
            return "'  and Tb_IsHeBing=0 ORDER BY CAST(B.Tb_IndexID as decimal(18,2)) ASC";
        }

        /// <summary>
        /// 桥梁工程（024）另加的排序：源码中未给出，不另加
        /// </summary>
        private string GetQingDanCompareByBD_QiaoLiangYang1()
        {
            return "";
        }
        #endregion

        #region 分部估价
        /// <summary>
        /// 列次序：单价、数量、参照价（GetBphFenBuCalcuate 按列号读取）
        /// </summary>
        private string GetBphFenBuCalcuate_Access2007Only1()
        {
            return @"select Tb_XiuGaiValue,Tb_ShuLiang,BphInfoQC
                         from  Tb_QingDanItem where Tb_BiaoDuanGuid='";
        }

        private string GetBphFenBuCalcuate_Access2007Only1_1()
        {
            return "'  and Tb_IsHeBing=0 ";
        }

        private string GetBphFenBuCalcuate_SqliteOnly1()
        {
            return @"select Tb_XiuGaiValue,Tb_ShuLiang,BphInfoQC
                         from  Tb_QingDanItem where Tb_BiaoDuanGuid='";
        }

        private string GetBphFenBuCalcuate_SqliteOnly1_1()
        {
            return "'  and Tb_IsHeBing=0";
        }

        /// <summary>
        /// 桥梁工程的工程类型代码（与 GetQingDanCompareByBD 所比的相同）
        /// </summary>
        private string GetBphFenBuCalcuate_ProjectType1()
        {
            return "024";
        }

        /// <summary>
        /// 桥梁工程（024）另加的条件：源码中未给出，不另加
        /// </summary>
        private string GetBphFenBuCalcuate_QiaoLiangYang1()
        {
            return "";
        }
        #endregion
    }
}
