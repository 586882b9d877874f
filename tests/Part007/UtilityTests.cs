/*
 * Tests several helpers: TBInfoUtil reading bidder XML, CacheHelper writing to and reading from a
 * file in the base directory's Cache folder, FileEncodingHelper detection, Trip3DESQB, JsonHelper,
 * and AssemblyDynamicLoader running a freshly compiled rule DLL from DLL\RuleDll\. Each test has
 * its own temp directory. The Part007 collection keeps the shared globals (gPro, gInfo) and the
 * base-directory files away from the other classes in it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CalroVo.Bizlogic.QingBiaoCommon;
using CalroVo.Bizlogic.QingBiaoEntity;
using CalroVo.Bizlogic.QingBiaoHelper;
using CalroVo.Bizlogic.QingBiaoModel;
using Microsoft.CSharp;
using Xunit;

namespace Tests.Part007
{
    [Collection("Part007")]
    public class UtilityTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "p007_" + Guid.NewGuid().ToString("N"));

        public UtilityTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// 投标信息XML：投标单位、编码、版本；清标文件只对两个地区的施工项目有效
        /// </summary>
        [Fact]
        public void TBInfoUtil_ReadsBidderInfoAndChecksFileGenerator()
        {
            string path = Path.Combine(_dir, "TBInfo.xml");
            File.WriteAllText(path, "<BiddersInfo BidderName=\"某建设公司\" BidderCode=\"BD-01\"><FileVersion Version=\"3.2\"/><QBFileGenerator FileType=\"EPO\" ProjectNumber=\"P-9\"/></BiddersInfo>");
            TBInfoUtil util = new TBInfoUtil();
            Assert.Equal("某建设公司", util.GetTBDW(path));
            Assert.Equal("BD-01", util.GetBDBM(path));
            Assert.Equal("3.2", util.GetTBFileVersion(path));
            GlobalQingBiao.gPro = new QingBiao_Pro { XsdAreaCode = "370683" };
            // The result depends on gPro.XsdAreaCode and the project type: 370683 with 施工 passes,
            // 监理 fails, and area 370612 fails.
            Assert.True(util.IsValidBFileInfo(path, "施工"));
            Assert.False(util.IsValidBFileInfo(path, "监理"));
            GlobalQingBiao.gPro.XsdAreaCode = "370612";
            Assert.False(util.IsValidBFileInfo(path, "施工"));
        }

        /// <summary>
        /// 清标信息缓存：写入后读回全局
        /// </summary>
        [Fact]
        public void CacheHelper_WritesAndReadsBack()
        {
            string cacheDir = AppDomain.CurrentDomain.BaseDirectory + "Cache";
            // The Cache folder is removed afterwards only if this test created it; the cache file
            // is deleted either way.
            bool created = !Directory.Exists(cacheDir);
            Directory.CreateDirectory(cacheDir);
            try
            {
                CacheHelper.WriteValue(new List<QingBiaoInfo> { new QingBiaoInfo(), new QingBiaoInfo() });
                // Clearing the list first shows that ReadValue restores it from the file, not from
                // memory left over.
                GlobalQingBiao.gInfo.listQingBiaoInfo = null;
                CacheHelper.ReadValue();
                Assert.Equal(2, GlobalQingBiao.gInfo.listQingBiaoInfo.Count);
            }
            finally
            {
                File.Delete(cacheDir + "/QingBiaoCache.txt");
                if (created) Directory.Delete(cacheDir);
            }
        }

        /// <summary>
        /// 文件编码：无BOM的UTF-8、UTF-16LE；读不了的文件为默认编码
        /// </summary>
        [Fact]
        public void FileEncodingHelper_DetectsEncoding()
        {
            string utf8 = Path.Combine(_dir, "a.txt");
            // GetBytes writes no BOM, so UTF-8 must be recognised from the bytes alone.
            File.WriteAllBytes(utf8, Encoding.UTF8.GetBytes("清标文件"));
            string utf16 = Path.Combine(_dir, "b.txt");
            File.WriteAllBytes(utf16, new byte[] { 0xFF, 0xFE, 0x41, 0x00 });
            string utf16cn = Path.Combine(_dir, "c.txt");
            // Both UTF-16 files start with the FF FE BOM; the second uses a code unit above ASCII.
            File.WriteAllBytes(utf16cn, new byte[] { 0xFF, 0xFE, 0x2D, 0x4E });
            Assert.Equal(Encoding.UTF8, FileEncodingHelper.GetType(utf8));
            Assert.Equal(Encoding.Unicode, FileEncodingHelper.GetType(utf16));
            Assert.Equal(Encoding.Unicode, FileEncodingHelper.GetType(utf16cn));
            // The file does not exist, and the helper falls back to Encoding.Default instead of
            // throwing.
            Assert.Equal(Encoding.Default, FileEncodingHelper.GetType(Path.Combine(_dir, "none.txt")));
        }

        /// <summary>
        /// 3DES（MD5口令）：加密后可解回，口令不对解不回
        /// </summary>
        [Fact]
        public void Trip3DESQB_RoundTrip()
        {
            string cipher = new Trip3DESQB().EncryptString("清标日志", "key-1");
            Assert.NotEqual("清标日志", cipher);
            Assert.Equal("清标日志", new Trip3DESQB().DecryptString(cipher, "key-1"));
            // Decrypting with the wrong passphrase throws rather than returning garbled text.
            Assert.ThrowsAny<Exception>(() => new Trip3DESQB().DecryptString(cipher, "key-2"));
        }

        /// <summary>
        /// JSON -> DataRow / 字符串列表
        /// </summary>
        [Fact]
        public void JsonHelper_RowAndGroup()
        {
            System.Data.DataRow row = JsonHelper.JsonToDataRow("{\"BDNo\":\"01\",\"BDName\":\"一标段\"}");
            Assert.Equal("一标段", row["BDName"]);
            Assert.Equal(new List<string> { "1", "2" }, JsonHelper.JsonToGroup("[\"1\",\"2\"]"));
            // JsonToGroup accepts only a JSON array; an object throws.
            Assert.ThrowsAny<Exception>(() => JsonHelper.JsonToGroup("{\"a\":1}"));
        }

        /// <summary>
        /// 规则DLL：在另一个AppDomain里从 DLL\RuleDll\ 加载并执行 ExecuteOperator
        /// </summary>
        [Fact]
        public void AssemblyDynamicLoader_RunsRuleDllInOtherDomain()
        {
            // The loader looks under the base directory's DLL\RuleDll\ folder, so the compiled DLL
            // is copied there.
            string ruleDir = AppDomain.CurrentDomain.BaseDirectory + "DLL\\RuleDll\\";
            Directory.CreateDirectory(ruleDir);
            // A GUID in the DLL name keeps each run from clashing with a copy from an earlier run.
            string dllName = "P007Rule" + Guid.NewGuid().ToString("N") + ".dll";
            CompilerParameters parameters = new CompilerParameters { OutputAssembly = Path.Combine(_dir, dllName) };
            parameters.ReferencedAssemblies.Add("System.dll");
            // Two classes share the method name ExecuteOperator: S returns "S:" plus the input,
            // and D returns a dictionary {"in": input}. This lets the string and dictionary call
            // paths be checked apart.
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters,
                "namespace R { public class S { public string ExecuteOperator(string s) { return \"S:\" + s; } }" +
                " public class D { public System.Collections.Generic.Dictionary<string,string> ExecuteOperator(string s) { return new System.Collections.Generic.Dictionary<string,string> { { \"in\", s } }; } } }");
            Assert.Empty(results.Errors);
            File.Copy(Path.Combine(_dir, dllName), ruleDir + dllName);

            AssemblyDynamicLoader loader = new AssemblyDynamicLoader();
            try
            {
                Assert.Equal("S:{}", loader.InvokeMethod_Str(dllName, "R.S", "{}", new List<string>()));
                Assert.Equal("{}", loader.InvokeMethod_Dic(dllName, "R.D", "{}", new List<string>())["in"]);
                // A DLL that cannot be found returns an error message starting with 加载DLL文件时出现错误
                // instead of throwing.
                Assert.StartsWith("加载DLL文件时出现错误", loader.InvokeMethod_Str("missing.dll", "R.S", "{}", new List<string>()));
            }
            finally
            {
                // finally unloads the loader and then deletes the copied DLL, even when an
                // assertion failed.
                loader.Unload();
                File.Delete(ruleDir + dllName);
            }
        }
    }
}
