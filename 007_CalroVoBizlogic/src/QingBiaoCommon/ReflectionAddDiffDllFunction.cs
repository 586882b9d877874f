/*
 * Loads a rule assembly by path, creates an instance of a named type and calls its
 * ExecuteOperator(string) method with a JSON string. The result goes into a field that the caller
 * reads back through Output or ResultDic. It is meant to live in the separate domain that
 * AssemblyDynamicLoader creates. Each call overwrites the previous result, so an invoke and its
 * read have to happen as a pair. Failures are caught and turned into an error message in output
 * instead of being thrown.
 */
using CalroVo.ZTBIntelligentEvaluation.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows;

namespace CalroVo.Bizlogic.QingBiaoCommon
{
    public class ReflectionAddDiffDllFunction : MarshalByRefObject
    {
        private Assembly assembly;

        private string output;

        private Dictionary<string, string> resultDic;

        public string Output => output;

        public Dictionary<string, string> ResultDic
        {
            get
            {
                return resultDic;
            }
            set
            {
                resultDic = value;
            }
        }

        /// <summary>
        /// Returning null gives the remoting lease no expiry, so the proxy held by the other domain
        /// stays usable for as long as this domain lives.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void InvokeMethod_Dic(string dllName, string NameSpace, string jsonObject, List<string> anBiaoCustomAreaNameLst, string areaName = "")
        {
            assembly = null;
            resultDic = null;
            try
            {
                // The area folder is used only when areaName is non-empty and listed. The path is
                // joined without a separator, so areaName "A" and dllName "B.dll" give DLL\AB.dll
                // under the base directory; otherwise the path falls back to DLL\RuleDll\B.dll.
                if (!string.IsNullOrEmpty(areaName) && anBiaoCustomAreaNameLst.Contains(areaName))
                {
                    assembly = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "DLL\\" + areaName + dllName);
                }
                else
                {
                    assembly = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "DLL\\RuleDll\\" + dllName);
                }
                Log.Write2LogFiles("成功加载" + assembly.Location + " " + assembly.GetName().Version?.ToString() + " 项目区域" + areaName);

                // NameSpace is used as a full type name. If the type is missing or has no public
                // ExecuteOperator(string), the resulting null reference is caught below.
                Type type_Method = assembly.GetType(NameSpace);
                MethodInfo method = type_Method.GetMethod("ExecuteOperator", new Type[] { typeof(string) });
                object obj = Activator.CreateInstance(type_Method);
                object[] array = new object[] { jsonObject };
                resultDic = (Dictionary<string, string>)method.Invoke(obj, array);
            }
            catch (Exception ex)
            {
                // On failure resultDic stays null, which is how the dictionary caller detects it.
                // output is not reset at the start, so after a successful call it still holds the
                // previous message or string result.
                output = "加载DLL文件时出现错误:" + ex.Message + Environment.NewLine + ex.StackTrace;
            }
        }

        public void InvokeMethod_Str(string dllName, string NameSpace, string jsonObject, List<string> anBiaoCustomAreaNameLst, string areaName = "")
        {
            assembly = null;
            resultDic = null;
            try
            {
                if (!string.IsNullOrEmpty(areaName) && anBiaoCustomAreaNameLst.Contains(areaName))
                {
                    assembly = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "DLL\\" + areaName + dllName);
                }
                else
                {
                    assembly = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "DLL\\RuleDll\\" + dllName);
                }
                Log.Write2LogFiles("成功加载" + assembly.Location + " " + assembly.GetName().Version?.ToString() + " 项目区域" + areaName);
                Type type_Method = assembly.GetType(NameSpace);
                MethodInfo method = type_Method.GetMethod("ExecuteOperator", new Type[] { typeof(string) });
                object obj = Activator.CreateInstance(type_Method);
                object[] array = new object[] { jsonObject };
                // A real result and an error message share this field, so a caller can tell them
                // apart only by content.
                output = (string)method.Invoke(obj, array);
            }
            catch (Exception ex)
            {
                output = "加载DLL文件时出现错误:" + ex.Message + Environment.NewLine + ex.StackTrace;
            }
        }

        public ReflectionAddDiffDllFunction()
        {
            assembly = null;
            output = string.Empty;
            resultDic = null;
        }
    }
}
