/*
 * Runs two program entry points in-process through reflection and checks the JSON result file each
 * one writes next to its input. NewFolder gives every run its own temporary folder, and InteraJson
 * builds the input document from a task name, a nested parameter string and a log path. Each test
 * first runs a start with valid input and reads back Message and Content. It then runs the same
 * start where no input file exists and asserts that no result file appears.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests.Part008
{
    /// <summary>
    /// The two starts, called as the runtime calls them (their Main). Under Mono WPF does not exist, so the
    /// QingBiao window can't load and Main's own catch writes the failure result.
    /// </summary>
    public class StartTests
    {
        private static void RunMain(string assemblyName, string typeName, params string[] args)
        {
            // Main is looked up as a non-public static method, so a public Main would make
            // GetMethod return null. The args array is wrapped in an object array so Invoke passes
            // it as Main's single string[] parameter.
            MethodInfo main = Assembly.Load(assemblyName).GetType(typeName)
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            main.Invoke(null, new object[] { args });
        }

        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "qbstart" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string InteraJson(string task, string logFilePath)
        {
            // ParamData is itself a JSON string, so its inner quotes are escaped twice.
            // LogFilePath goes through JsonConvert.ToString so backslashes in paths are escaped,
            // but task is concatenated as is and must not contain quotes.
            return "{\"TaskName\":\"" + task + "\",\"ParamData\":\"{\\\"CityCode\\\":\\\"3401\\\"}\",\"LogFilePath\":"
                + Newtonsoft.Json.JsonConvert.ToString(logFilePath) + "}";
        }

        [Fact]
        public void QB_WritesResJsonAfterThePrefix_AndNothingWithoutParJson()
        {
            string dir = NewFolder();
            string prefix = Path.Combine(dir, "job1");
            // The QB start treats its argument as a path prefix and appends "Par.Json" for the
            // input and "Res.Json" for the result.
            File.WriteAllText(prefix + "Par.Json", InteraJson("QGGThirdPartyEvaluationQuoteCompanyEvaluation", prefix));

            RunMain("CalroVo.QB", "CalroVo.QB.Program", prefix);

            dynamic res = Newtonsoft.Json.JsonConvert.DeserializeObject(File.ReadAllText(prefix + "Res.Json"));
            Assert.Equal(0, (int)res.Message);
            Assert.Contains("PresentationFramework", (string)res.Content);

            // job2 is a prefix with no Par.Json behind it, so QB must return without writing
            // job2Res.Json.
            RunMain("CalroVo.QB", "CalroVo.QB.Program", Path.Combine(dir, "job2"));
            Assert.False(File.Exists(Path.Combine(dir, "job2Res.Json")));
        }

        [Fact]
        public void Launcher_WritesResultJsonInTheFolder_AndNothingWithoutInterJson()
        {
            // Called with no argument at all; the test requires only that Main returns without
            // throwing.
            RunMain("Launcher", "Launcher.StartupProgram");

            string dir = NewFolder();
            // Unlike QB, the Launcher takes a folder and reads Inter.json inside it, writing
            // Result.json into the same folder.
            File.WriteAllText(Path.Combine(dir, "Inter.json"), InteraJson("查询模板信息", dir));
            RunMain("Launcher", "Launcher.StartupProgram", dir);

            dynamic res = Newtonsoft.Json.JsonConvert.DeserializeObject(File.ReadAllText(Path.Combine(dir, "Result.json")));
            Assert.Equal(0, (int)res.Message);
            Assert.Contains("PresentationFramework", (string)res.Content);

            string empty = NewFolder();
            RunMain("Launcher", "Launcher.StartupProgram", empty);
            Assert.False(File.Exists(Path.Combine(empty, "Result.json")));
        }
    }
}
