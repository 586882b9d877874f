/*
 * Runs the bid price analysis handlers on a fresh SQLite file built from FuZhuPingBiao.sql in a
 * temp folder. Each call goes through GetObjectByJson with a JSON dictionary: FullName picks the
 * region, METHODNAME the operation, DBPath the database, and the remaining pairs are inputs.
 * Results are checked both as return values and as rows in tbl_ExtValue, keyed by section guid and
 * key name. The static GlobalQingBiao state is reset in the constructor, and xUnit runs the tests
 * of the Part007 collection one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi;
using CalroVo.Bizlogic.QingBiaoModel;
using Newtonsoft.Json;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// 报价分析处理类：经 GetObjectByJson（FullName 选地区）在测试自建的 SQLite 标段库上运行
    /// </summary>
    [Collection("Part007")]
    public class BaoJiaFenXiTests : IDisposable
    {
        private readonly string dir;
        private readonly string dbPath;

        public BaoJiaFenXiTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "Part002_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            dbPath = Path.Combine(dir, "bid.mdf");
            // 用随主代码提供的建表脚本建库
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FuZhuPingBiao.sql")));
            // gPro and gDate are static and shared between tests, so the project type and the
            // control price list are reset before each one.
            GlobalQingBiao.gPro.ProjectType = "";
            GlobalQingBiao.gDate.listKzjBj_TbZj.Clear();
        }

        public void Dispose()
        {
            // Pooled SQLite connections keep the file open, and clearing the pools lets the folder
            // be deleted.
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private void Exec(string sql, params object[] values)
        {
            using (var conn = new SQLiteConnection("Data Source=" + dbPath))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private string ExtValue(string parentGuid, string keyName)
        {
            using (var conn = new SQLiteConnection("Data Source=" + dbPath))
            using (var cmd = new SQLiteCommand("SELECT Val1 FROM tbl_ExtValue WHERE ParentGuid=@p0 AND keyName=@p1", conn))
            {
                cmd.Parameters.AddWithValue("@p0", parentGuid);
                cmd.Parameters.AddWithValue("@p1", keyName);
                conn.Open();
                // Convert.ToString turns a missing row, for which ExecuteScalar gives null, into
                // an empty string.
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        private string Json(string fullName, string method, params string[] pairs)
        {
            // Pairs are read as key, value, key, value…; a pair with a key already present
            // replaces that entry.
            var d = new Dictionary<string, string> { ["FullName"] = fullName, ["METHODNAME"] = method, ["DBPath"] = dbPath, ["DBType"] = dbPath };
            for (int i = 0; i < pairs.Length; i += 2)
                d[pairs[i]] = pairs[i + 1];
            return JsonConvert.SerializeObject(d);
        }

        [Fact]
        public void SiChuanMeasureDeviation_IsComputedFromItemsAndStored()
        {
            const string bd = "bd-sichuan";
            Exec("INSERT INTO sz_Tb_QingDanItem (Code, ChangDu, ZhiShu, BiaoDuanGuid) VALUES (@p0, @p1, @p2, @p3)", "90", "100", "1", bd);
            Exec("INSERT INTO cc_Temp_PingBiao_DQQingDan_3 (YanSuanFeiYong, ExeYanSuanFeiYong, InnerType) VALUES (@p0, @p1, @p2)", "10", "20", "台账");
            Exec("INSERT INTO cb_Combine_QingDan_SC (DanJia, ExeDanJia, CaiLiaoDanJia, InnerType, BiaoDuanGuid) VALUES (@p0, @p1, @p2, @p3, @p4)", "5", "6", "", "清单", bd);

            // 措施：(90+10-5)=95 对 (100+20)=120，偏离 25/120 超过 0.1
            object ret = new BidGroupPriceHeightAnalysis().GetObjectByJson(Json("DQSiChuanS", "BtnBphCuoShiCalcuate", "BiaoDuanGuid", bd, "BphCuoShiBJRatio", "0.1", "Bac2PriceMoshi", "101"));

            // 25/120 ≈ 0.208 exceeds 0.1, so 95 is returned and stored as PreLuoBiaoFen, and the
            // ratio is stored as BphJuLoungBJRatio.
            Assert.Equal(95m, decimal.Parse((string)ret));
            Assert.Equal(95m, decimal.Parse(ExtValue(bd, "PreLuoBiaoFen")));
            Assert.Equal(0.1m, decimal.Parse(ExtValue(bd, "BphJuLoungBJRatio")));

            // 偏离未超过比例时记 0，覆盖前值
            ret = new BidGroupPriceHeightAnalysis().GetObjectByJson(Json("DQSiChuanS", "BtnBphCuoShiCalcuate", "BiaoDuanGuid", bd, "BphCuoShiBJRatio", "0.3", "Bac2PriceMoshi", "101"));
            // 0.208 is below 0.3, so 0 is returned and written over the earlier 95.
            Assert.Equal(0m, decimal.Parse((string)ret));
            Assert.Equal(0m, decimal.Parse(ExtValue(bd, "PreLuoBiaoFen")));
        }

        [Fact]
        public void MianYangItemList_ComesForTheAnalysisIdInNumericOrder()
        {
            const string id = "bd-mianyang";
            // 第三项已合并，不列出
            foreach (var row in new[] { new object[] { "10", 0 }, new object[] { "2", 0 }, new object[] { "1", 1 } })
                Exec("INSERT INTO Tb_QingDanItem (Tb_Code, Tb_IndexID, Tb_IsHeBing, Tb_BiaoDuanGuid) VALUES (@p0, @p0, @p1, @p2)", row[0], row[1], id);
            // A row belonging to another analysis id must be left out as well.
            Exec("INSERT INTO Tb_QingDanItem (Tb_Code, Tb_IndexID, Tb_IsHeBing, Tb_BiaoDuanGuid) VALUES ('3', '3', 0, 'other')");

            var view = (DataView)new BidGroupPriceHeightAnalysis().GetObjectByJson(Json("DQMianYang", "GetBphFenBuList", "BaoJiaFenXiId", id));

            // The order is numeric: "2" comes before "10", which a plain text sort would reverse.
            Assert.Equal(new[] { "2", "10" }, new[] { view[0]["Tb_Code"].ToString(), view[1]["Tb_Code"].ToString() });
            Assert.Equal(2, view.Count);
        }

        [Fact]
        public void NingXiaCompareRatio_IsStoredAndPriceReadBack()
        {
            const string bd = "bd-ningxia";
            // Stores the section amount 50 under BphProejectFenBuBJ for the handler to read.
            Exec("INSERT INTO tbl_ExtValue (Guid, Val1, ParentGuid, keyName) VALUES (@p0, @p1, @p2, @p3)", Guid.NewGuid().ToString(), "50", bd, "BphProejectFenBuBJ");
            // 只有一个控制价时也取第一个
            GlobalQingBiao.gDate.listKzjBj_TbZj.Add("200");
            new TouBiaoJBBPHPGResult().GetObjectByJson(Json("DQNingXia", "SetBphBJRatio", "BiaoDuanGuid", bd));
            // 0.25 equals 50 over the single control price 200.
            Assert.Equal(0.25m, decimal.Parse(ExtValue(bd, "bphbjcompareratio")));
            // Adding 180 and 190 after 200 must leave the ratio at 0.25; an average of 190 would
            // give about 0.263.
            GlobalQingBiao.gDate.listKzjBj_TbZj.AddRange(new[] { "180", "190" });

            new TouBiaoJBBPHPGResult().GetObjectByJson(Json("DQNingXia", "SetBphBJRatio", "BiaoDuanGuid", bd));
            object price = new TouBiaoJBBPHPGResult().GetObjectByJson(Json("DQNingXia", "GetBphBJPrice", "BiaoDuanGuid", bd));

            Assert.Equal(0.25m, decimal.Parse(ExtValue(bd, "bphbjcompareratio")));
            // GetBphBJPrice returns the stored amount 50 as text.
            Assert.Equal("50", price);
        }

        [Fact]
        public void AnHuiAndHeBeiMeasureDeviation_WorkOnTheRequestedSection()
        {
            const string bd = "bd-measure";
            // 该标段无措施清单项：结果 0，与比例一同存入所请求的标段
            object ret = new BidGroupPriceHeightAnalysis().GetObjectByJson(Json("DQAnHuiS", "BtnBphCuoShiCalcuate", "BiaoDuanGuid", bd, "BphCompareRatio", "0.1"));
            Assert.Equal("0", ret);
            // The AnHui handler reads BphCompareRatio and stores it under Bph_CuoShiBJRatio, with
            // the total ratio stored as "0".
            Assert.Equal(0.1m, decimal.Parse(ExtValue(bd, "Bph_CuoShiBJRatio")));
            Assert.Equal("0", ExtValue(bd, "Bph_CuoShiBJTotalRatio"));

            // 河北的查询语句不在源码中，到查询即止；其前比例已存入所请求的标段
            Assert.Throws<System.Reflection.TargetInvocationException>(() => new BidGroupPriceHeightAnalysis().GetObjectByJson(Json("DQHeBei", "BtnBphCuoShiCalcuate", "BiaoDuanGuid", bd, "BphCuoShiBJRatio", "0.1")));
            // HeBei stores its ratio under BphCuoShiBJRatio, a key different from AnHui's
            // Bph_CuoShiBJRatio.
            Assert.Equal(0.1m, decimal.Parse(ExtValue(bd, "BphCuoShiBJRatio")));
        }
    }
}
