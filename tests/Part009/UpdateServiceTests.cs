/*
 * Runs the update-service classes inside a separate AppDomain whose configuration file points
 * updateurl at a local LoopbackServer, and carries the values back through AppDomain data. Each
 * test instance owns a server and an answer table keyed by request path. Tests change that table
 * to make the server answer with an empty body, and RequestPaths reports which paths were
 * requested. The cases cover the server timestamp, the port status and a user-area request that
 * first fetches the server time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalroVo.Update.Bizlogic;
using Xunit;

namespace Tests.Part009
{
    /// <summary>
    /// 更新服务对着测试自己在本机起的 HttpListener；地址由 updateurl 设置给出（在带测试配置文件的 AppDomain 里调用）
    /// </summary>
    public class UpdateServiceTests : IDisposable
    {
        /// <summary>
        /// Both keys are needed because the area test uses baseUrl plus a trailing slash, which
        /// produces a doubled slash in the requested path. xUnit builds a new instance per test, so
        /// edits to this table do not carry over.
        /// </summary>
        private readonly Dictionary<string, string> answers = new Dictionary<string, string>
        {
            { "/GetLastPubTicks", "638400000000000000" },
            { "//GetLastPubTicks", "638400000000000000" }
        };
        private readonly LoopbackServer server;
        private readonly string baseUrl;

        public UpdateServiceTests()
        {
            server = new LoopbackServer(answers);
            baseUrl = server.Url;
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private string[] RequestPaths()
        {
            // Copies only each entry's Key, which is the request path, while holding a lock on the
            // list.
            lock (server.Received) return server.Received.ConvertAll(r => r.Key).ToArray();
        }

        private static object[] RunWithUrl(string url, CrossAppDomainDelegate call)
        {
            string configFile = Path.Combine(Path.GetTempPath(), "p009_" + Guid.NewGuid().ToString("N") + ".config");
            // url is written into the XML attribute without escaping.
            File.WriteAllText(configFile, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"updateurl\" value=\"" + url + "\"/></appSettings></configuration>");
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(new Uri(typeof(Service_BaseForUp).Assembly.CodeBase).LocalPath),
                ConfigurationFile = configFile
            };
            AppDomain domain = AppDomain.CreateDomain("p009", null, setup);
            try
            {
                // The delegate is static and captures nothing because it runs in the other domain.
                // Its results come back under the "results" key, so they must be types that can
                // cross domains.
                domain.DoCallBack(call);
                return (object[])domain.GetData("results");
            }
            finally
            {
                // Unloads the domain and deletes the config file even when the callback throws.
                AppDomain.Unload(domain);
                File.Delete(configFile);
            }
        }

        private static void TimeStampInDomain()
        {
            Service_GetCurrentTimeStampForUp stt = new Service_GetCurrentTimeStampForUp(new Dictionary<string, object>());
            bool result = stt.GetTask().Result;
            AppDomain.CurrentDomain.SetData("results", new object[] { result, stt.TimeStamp, stt.ExceptionInfo, SystemHelperForUp.BQPortStatus() });
        }

        [Fact]
        public void TimeStamp_AndPortStatus_FromServer()
        {
            object[] results = RunWithUrl(baseUrl, TimeStampInDomain);

            // GetTask reports false even though the timestamp was read. The server saw two
            // requests in total across GetTask and BQPortStatus.
            Assert.False((bool)results[0]);
            Assert.Equal("638400000000000000", results[1]);
            Assert.True((bool)results[3]);
            Assert.Equal(new[] { "/GetLastPubTicks", "/GetLastPubTicks" }, RequestPaths());
        }

        [Fact]
        public void EmptyTimeStamp_MeansOffline()
        {
            // An empty body leaves TimeStamp null, sets the failure text and turns the port status
            // false.
            answers["/GetLastPubTicks"] = "";
            object[] results = RunWithUrl(baseUrl, TimeStampInDomain);

            Assert.Null(results[1]);
            Assert.Equal("===获取服务器时间戳失败===", results[2]);
            Assert.False((bool)results[3]);
        }

        /// <summary>
        /// 地区验证服务（Do 不 ping 外网）
        /// </summary>
        private class AreaService : Service_BaseForUp
        {
            public AreaService() : base(new Dictionary<string, object>())
            {
            }

            protected override bool Do()
            {
                return true;
            }

            public Dictionary<string, object> Area(Dictionary<string, string> paras)
            {
                // GetUserArea is reached through this subclass with a fixed service and method
                // name.
                return GetUserArea("AreaService", "GetUserArea", paras);
            }
        }

        private static void UserAreaInDomain()
        {
            Dictionary<string, string> paras = new Dictionary<string, string> { { "AreaCode", "320100" } };
            Dictionary<string, object> area = new AreaService().Area(paras);
            // paras is read after the call because GetUserArea adds ClientTimeStamp to the same
            // dictionary it was given.
            AppDomain.CurrentDomain.SetData("results", new object[] { area.Count, paras.ContainsKey("ClientTimeStamp") ? paras["ClientTimeStamp"] : null });
        }

        [Fact]
        public void UserArea_GetsServerTimeThenStopsAtPlaceholderKey()
        {
            object[] results = RunWithUrl(baseUrl + "/", UserAreaInDomain);

            // 服务器时间戳已取到并加入参数；TripleDESForUp 的占位密钥不是合法的3DES密钥，加密失败，结果为空
            Assert.Equal("638400000000000000", results[1]);
            Assert.Equal(0, (int)results[0]);
            Assert.Equal(new[] { "//GetLastPubTicks" }, RequestPaths());

            // 取不到服务器时间时用本机时钟（毫秒）
            answers["//GetLastPubTicks"] = "";
            results = RunWithUrl(baseUrl + "/", UserAreaInDomain);
            // Only checks that the fallback parses as a long above a fixed threshold.
            Assert.True(long.Parse((string)results[1]) > 1500000000000L);
        }
    }
}
