/*
 * Drives the bill import from end to end. Each test writes an encrypted config.xml into an area
 * folder, optionally with a className on the root to choose a regional importer, writes a bill
 * XML, and lets Handle pick an importer and read the bill into XmData. The config maps bill
 * elements and attributes to categories and field keys, filling projects, single and unit works,
 * sections, items, quotas and material lists. Other tests call members directly: the Taizhou fee
 * summary by reflection, Initial on a config row without a category, and DataOperate's
 * pack-and-restore of a Dwgc.
 */
using System;
using System.IO;
using System.Linq;
using Alvorio.ImportMem;
using DataBaseInterFace;
using DataBaseInterFace.Model;
using Xunit;

namespace Tests.Part001
{
    /// <summary>
    /// 清单 XML 经 Handle 读入内存：地区目录里是测试用 AesCipher 加密的 config.xml
    /// </summary>
    public class ImportTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p001_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// {0} receives the optional className attribute. categroy picks the target list, and each
        /// other attribute maps a field key to the bill attribute it reads. The test below expects
        /// Dw "m3" from "!m3", so a leading ! gives a fixed text. &amp;quot; is the XML escape for
        /// the quotes inside the Unit's ZZJ rule.
        /// </summary>
        private const string Config =
            "<NodeList{0}>" +
            "<Project categroy=\"Xmxx\" mc=\"name\"/>" +
            "<Single categroy=\"Dxgc\" BH=\"code\" MC=\"name\" ZZJ=\"total\"/>" +
            "<Unit categroy=\"Danwgc\" BH=\"code\" MC=\"name\" ZZJ=\"单项工程名称:ListFbfx,DataType == &quot;QingDan&quot;,,hj\"/>" +
            "<Section categroy=\"Fbfx\" bh=\"code\" mc=\"name\" hj=\"amount\"/>" +
            "<Item categroy=\"Qd\" bh=\"code\" mc=\"name\" dw=\"!m3\" sl=\"qty\" dj=\"price\" hj=\"amount\"/>" +
            "<Quota categroy=\"De\" bh=\"code\" mc=\"name\" sl=\"qty\" dj=\"price\" hj=\"amount\"/>" +
            "<QuotaMaterial categroy=\"DeX\" bh=\"code\" mc=\"name\" sl=\"qty\" dj=\"price\"/>" +
            "<Comp categroy=\"zhdj\" bh=\"code\" mc=\"name\"/>" +
            "<Material categroy=\"Rcj\" bh=\"code\" mc=\"name\" sl=\"qty\" dj=\"price\" rcjlb=\"kind\"/>" +
            "<Cert categroy=\"DwZs\" mc=\"name\"/>" +
            "<Advance categroy=\"Zjxmjdk\" mc=\"name\"/><AdvanceRow categroy=\"ZjxmjdkMx\" mc=\"name\"/>" +
            "<Machine categroy=\"Zbgyjx\" ID=\"id\" Name=\"name\"/>" +
            "<Cost categroy=\"Rcj\" ID=\"id\" ParentID=\"pid\" Name=\"name\" ProID=\"pro\" Unit=\"unit\" Code=\"code\" PriceBeforeTax=\"price\" FeeType=\"fee\"/>" +
            "<CostRow categroy=\"RcjMx\" Code=\"code\" Quantity=\"qty\"/>" +
            "<汇总值 categroy=\"QDQDhz\" 单价合计=\"单项工程名称:QingDan,,,dj\"/>" +
            "</NodeList>";

        /// <summary>
        /// The amounts agree so that totals can be checked: U1's items 150+100 = 250, U2 has 100,
        /// and the single work has 350. The quota's qty 10 × price 15 = 150.
        /// </summary>
        private const string Bill =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<Project code=\"P1\" name=\"测试项目\"><Single code=\"D1\" name=\"教学楼\" total=\"350\">" +
            "<Unit code=\"U1\" name=\"土建\"><Section code=\"0101\" name=\"土方工程\" amount=\"250\">" +
            "<Item code=\"010101001\" name=\"挖土方\" qty=\"10\" price=\"15\" amount=\"150\">" +
            "<Quota code=\"1-1\" name=\"人工挖土\" qty=\"10\" price=\"15\" amount=\"150\">" +
            "<QuotaMaterial code=\"R01\" name=\"综合工日\" qty=\"1.5\" price=\"100\"/></Quota></Item>" +
            "<Item code=\"010101002\" name=\"施管费\" qty=\"1\" price=\"100\" amount=\"100\"><Comp code=\"C1\" name=\"组件\"/></Item></Section>" +
            "<Material code=\"R01\" name=\"综合工日\" qty=\"15\" price=\"100\" kind=\"人工\"/></Unit>" +
            "<Unit code=\"U2\" name=\"安装\"><Section code=\"0301\" name=\"电气\" amount=\"100\">" +
            "<Item code=\"030401001\" name=\"配电箱\" qty=\"2\" price=\"50\" amount=\"100\">" +
            "<Quota code=\"4-1\" name=\"配电箱安装\" qty=\"2\" price=\"50\" amount=\"100\"/></Item></Section></Unit>" +
            "</Single></Project>";

        /// <summary>
        /// 用程序自己的 AesCipher（internal，密钥在其构造函数中）加密配置文本
        /// </summary>
        private static string Encrypt(string text)
        {
            // The cipher type is internal, so it is looked up by name. The argument true lets
            // Activator use a non-public parameterless constructor.
            Type t = typeof(Handle).Assembly.GetType("DataBaseInterFace.Encryption.AesCipher");
            object cipher = Activator.CreateInstance(t, true);
            return (string)t.GetMethod("Encrypt").Invoke(cipher, new object[] { text });
        }

        public ImportTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Rewrites the area folder and the bill file on every call using the given className and
        /// bill text, then reads the bill with whichever importer Handle chose.
        /// </summary>
        private XmData ImportThroughHandle(string className, out IXml2Memery import, string billText = Bill)
        {
            string area = Path.Combine(dir, "area");
            Directory.CreateDirectory(area);
            // A null className writes no attribute, and the first test expects the base Import in
            // that case.
            string attr = className == null ? "" : " className=\"" + className + "\"";
            // string.Format places the attribute inside "<NodeList{0}>", and the result is written
            // in encrypted form.
            File.WriteAllText(Path.Combine(area, "config.xml"), Encrypt(string.Format(Config, attr)));
            string bill = Path.Combine(dir, "bill.xml");
            File.WriteAllText(bill, billText);

            var handle = new Handle();
            handle.Log = new ClassLog(dir);
            // 插件 dll（AlvoRio.DataBaseSql 等）不在本源码中，Init 载入它们失败，但地区目录已记下
            handle.Init(AppDomain.CurrentDomain.BaseDirectory, area);
            import = handle.GetXml2Mem();
            Assert.NotNull(import);
            return import.ReadDataFromXml(bill);
        }

        [Fact]
        public void BaseImport_ReadsUnitWorksIntoTreeWithTotals()
        {
            XmData xm = ImportThroughHandle(null, out IXml2Memery import);
            Assert.Equal(typeof(Import), import.GetType());
            Assert.NotNull(xm);
            Assert.Equal("测试项目", xm.Xmxx.DicData["mc"]);

            // The single work is the entry with Lb 2; unit works have Lb 3, which the other tests
            // filter on.
            Dwgc single = xm.gGcList.Single(g => g.Lb == 2);
            // DicData keeps the raw attribute text, hence the string "350", while typed properties
            // such as Zzj are decimals.
            Assert.Equal("350", single.DicData["ZZJ"]);
            Assert.Equal(new[] { "U1", "U2" }, single.Children.Select(c => c.Bh).ToArray());

            Dwgc u1 = single.Children[0];
            Assert.Same(single, u1.Parent);
            // 单位工程造价由配置的表达式（Dynamic LINQ 过滤）汇总本工程清单合价而来
            Assert.Equal(250m, u1.Zzj);
            Assert.Equal(100m, single.Children[1].Zzj);

            // The Section becomes a FenBu node, and its Children are the two Items in document
            // order.
            QingBiaoData fb = u1.ListFbfx.Single(q => q.DataType == EnumDataType.FenBu);
            Assert.Equal(new[] { "挖土方", "施管费" }, fb.Children.Select(q => q.Mc).ToArray());
            QingBiaoData qd = fb.Children[0];
            Assert.Same(fb, qd.Parent);
            Assert.Equal("m3", qd.Dw);
            Assert.Equal(150m, qd.Hj);
            QingBiaoData de = qd.Children.Single();
            Assert.Equal(EnumDataType.De, de.DataType);
            // The quota's QuotaMaterial (category DeX) ends up in the quota's ListRcj rather than
            // in its Children.
            Assert.Equal("R01", de.ListRcj.Single().Bh);
            // 前一条清单有定额，不妨碍本条清单读入组件
            Assert.Equal(EnumDataType.ZhdjZcMx, fb.Children[1].OtherChildren.Single().DataType);
            // The unit-level Material goes to ListRcjhzMx, with its kind attribute read as Rcjlb.
            Assert.Equal("人工", u1.ListRcjhzMx.Single().Rcjlb);
        }

        [Fact]
        public void RegionalClassName_SelectsImporterAndRunsItsRule()
        {
            // The className makes Handle create Import_tsgl30. U1 holds an item named 施管费 with
            // amount 100 and gets "100"; U2 has no such item and gets "0".
            XmData xm = ImportThroughHandle("Alvorio.ImportMem.Import_tsgl30", out IXml2Memery import);
            Assert.IsType<Import_tsgl30>(import);
            Dwgc[] units = xm.gGcList.Where(g => g.Lb == 3).ToArray();
            Assert.Equal("100", units[0].DicData["施管费"]);
            Assert.Equal("0", units[1].DicData["施管费"]);
        }

        [Fact]
        public void LongCertificateSection_IsReadWhole()
        {
            // 100000 children make a large certificate section; the test expects all of them read
            // and the following unit U2 still read in full (Zzj 100).
            string certs = string.Concat(Enumerable.Repeat("<Z a=\"1\"/>", 100000));
            // The Cert element is inserted as the last child of U1, just before U2 starts.
            string bill = Bill.Replace("</Unit><Unit code=\"U2\"", "<Cert name=\"Cert\">" + certs + "</Cert></Unit><Unit code=\"U2\"");
            XmData xm = ImportThroughHandle(null, out IXml2Memery import, bill);
            Dwgc[] units = xm.gGcList.Where(g => g.Lb == 3).ToArray();
            Assert.Equal(100000, units[0].ListQtxmEx.Single().Children.Count);
            Assert.Equal(100m, units[1].Zzj);
        }

        [Fact]
        public void SummaryRow_ItemWithoutPriceAddsNothing()
        {
            // With the price removed from the 施管费 item, only 挖土方's price 15 is left for the 单价合计
            // rule, so the stored expression reads "15.0".
            XmData xm = ImportThroughHandle(null, out IXml2Memery import, Bill.Replace(" price=\"100\" amount=\"100\"><Comp", " amount=\"100\"><Comp"));
            Assert.Equal("15.0", xm.gGcList.First(g => g.Lb == 3).ListDwhz.Single().DicData["表达式"]);
        }

        [Fact]
        public void ProgressPaymentRows_GoUnderTheirPaymentItem()
        {
            // The payment row is a sibling that follows its payment item in the bill, yet it is
            // expected under that item's Children.
            string bill = Bill.Replace("</Unit><Unit code=\"U2\"", "<Advance name=\"进度款\"/><AdvanceRow name=\"一期\"/></Unit><Unit code=\"U2\"");
            XmData xm = ImportThroughHandle(null, out IXml2Memery import, bill);
            Assert.Equal("一期", xm.gGcList.First(g => g.Lb == 3).ListQtxmEx.Single().Children.Single().Mc);
        }

        [Fact]
        public void Sdsl20_MachineListedTwiceInSummary_TakesItsShiftCost()
        {
            // R1 and R2 are two Cost rows under machine M1 with code J1. Each has a CostRow using
            // G1 with qty 2, and G1 is the 人工费 cost at price 100, so the expected hrgj is 2 × 100
            // = 200.00 and is not doubled by the second listing.
            string cost = "<Cost id=\"{0}\" pid=\"M1\" name=\"挖掘机\" pro=\"607\" unit=\"台班\" code=\"J1\" price=\"500\" fee=\"\"/><CostRow code=\"G1\" qty=\"2\"/>";
            string bill = "<Project code=\"P1\" name=\"水利\"><Single code=\"D1\" name=\"泵站\"><Unit code=\"U1\" name=\"土建\">" +
                "<Machine id=\"M1\" name=\"挖掘机\"/>" + string.Format(cost, "R1") + string.Format(cost, "R2") +
                "<Cost id=\"R3\" pid=\"\" name=\"人工费\" pro=\"1\" unit=\"工日\" code=\"G1\" price=\"100\" fee=\"\"/>" +
                "</Unit></Single></Project>";
            XmData xm = ImportThroughHandle("Alvorio.ImportMem.Import_sdsl20", out IXml2Memery import, bill);
            Assert.Equal("200.00", xm.gGcList.Single(g => g.Lb == 3).ListQtxmEx.Single().DicData["hrgj"]);
        }

        [Fact]
        public void TaizhouFeeSummary_OneRowPerLumpSumMeasure()
        {
            // Builds the input by hand: fee rows with fylb 23.0 and 2.0, plus two lump-sum measure
            // rows (xmlb "/") with hj 10 and 20.
            var gc = new Dwgc(3);
            foreach (string fylb in new[] { "23.0", "2.0" })
            {
                var fee = new QingBiaoData();
                fee.DicData["fylb"] = fylb;
                fee.DicData["xh"] = fylb == "2.0" ? "2" : "3";
                gc.ListDwhz.Add(fee);
            }
            foreach (string hj in new[] { "10", "20" })
            {
                var cs = new QingBiaoData { Cslb = 1 };
                cs.DicData["xmlb"] = "/";
                cs.DicData["hj"] = hj;
                gc.ListCsxm.Add(cs);
            }
            // BuildFeeSummary is non-public and is reached by reflection. It is expected to add
            // one child per measure row under the fylb 2.0 fee row, numbered from that row's xh 2
            // as 2.1 and 2.2, each carrying the row's hj as 人工机械费用.
            typeof(Import_taizhou).GetMethod("BuildFeeSummary", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(new Import_taizhou(), new object[] { gc });
            QingBiaoData fb = gc.ListDwhz.Single(q => q.Fylb == "2.0");
            Assert.Equal(new[] { "2.1", "2.2" }, fb.Children.Select(c => c.DicData["费用汇总_序号"]).ToArray());
            Assert.Equal(new[] { "10", "20" }, fb.Children.Select(c => c.DicData["人工机械费用"]).ToArray());
        }

        [Fact]
        public void ConfigRowWithoutCategory_FailsInitial()
        {
            string area = Path.Combine(dir, "bad");
            Directory.CreateDirectory(area);
            File.WriteAllText(Path.Combine(area, "config.xml"), Encrypt("<NodeList><Item bh=\"code\"/></NodeList>"));
            // Initial reports a config row that lacks categroy by returning false, not by
            // throwing.
            Assert.False(new Import().Initial(area, new ClassLog(dir)));
        }

        [Fact]
        public void DwgcSurvivesProtobufPacking()
        {
            var gc = new Dwgc(3);
            var fb = new QingBiaoData();
            fb.DicData["mc"] = "土方工程";
            var qd = new QingBiaoData();
            qd.DicData["mc"] = "挖土方";
            qd.DicData["hj"] = "150";
            qd.Parent = fb;
            fb.Children.Add(qd);
            gc.ListFbfx.Add(fb);
            // qd is both fb's child and a top-level list entry, so the round trip has to keep a
            // single shared object.
            gc.ListFbfx.Add(qd);
            var rcj = new QingBiaoData();
            rcj.DicData["bh"] = "R01";
            gc.ListRcjhzMx.Add(rcj);

            // Packing has to come first: DeleteData empties the lists, and InitialDwgc rebuilds
            // them from what InitialByte stored.
            Assert.True(DataOperate.InitialByte(gc));
            DataOperate.DeleteData(gc);
            Assert.Empty(gc.ListFbfx);
            Assert.True(DataOperate.InitialDwgc(gc));

            Assert.Equal(2, gc.ListFbfx.Count);
            Assert.Equal("挖土方", gc.ListFbfx[0].Children.Single().Mc);
            // 同一对象按引用还原：父节点的子项就是列表中的清单项
            Assert.Same(gc.ListFbfx[0].Children[0], gc.ListFbfx[1]);
            Assert.Same(gc.ListFbfx[0], gc.ListFbfx[1].Parent);
            // Hj comes back as 150 from the string "150" kept in DicData.
            Assert.Equal(150m, gc.ListFbfx[1].Hj);
            Assert.Equal("R01", gc.ListRcjhzMx.Single().Bh);
        }
    }
}
