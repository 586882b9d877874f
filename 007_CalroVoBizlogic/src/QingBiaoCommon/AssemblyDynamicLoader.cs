/*
 * Runs rule assemblies inside a separate application domain, so they can be loaded and later
 * released without restarting the process. The constructor builds that domain and creates a
 * ReflectionAddDiffDllFunction in it. Each InvokeMethod call is forwarded to that remote object,
 * which loads and runs the DLL, and the result is then read back from the remote object's
 * property. Unload tears the domain down, so it must come after every invocation.
 */
using CalroVo.ZTBIntelligentEvaluation.Common;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Security.Policy;
using System.Windows;

namespace CalroVo.Bizlogic.QingBiaoCommon
{
    public class AssemblyDynamicLoader
    {
        private AppDomain appDomain;

        private ReflectionAddDiffDllFunction remoteLoader;


        public AssemblyDynamicLoader()
        {
            AppDomainSetup appDomainSetup = new AppDomainSetup();
            appDomainSetup.ApplicationName = "CalroVoAssemblyDynamicLoader";
            appDomainSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            appDomainSetup.PrivateBinPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DLL");
            appDomainSetup.CachePath = appDomainSetup.ApplicationBase;
            // Shadow copying makes the child domain load copies of assemblies from the cache path,
            // so the DLL files on disk are not held open and can be replaced between runs.
            appDomainSetup.ShadowCopyFiles = "true";
            appDomainSetup.ShadowCopyDirectories = appDomainSetup.ApplicationBase;
            appDomain = AppDomain.CreateDomain("TempDomain", (Evidence)null, appDomainSetup);
            string name = Assembly.GetExecutingAssembly().GetName().FullName;
            // This works because the class derives from MarshalByRefObject: the object lives in
            // the new domain, and this field holds a proxy to it.
            remoteLoader = (ReflectionAddDiffDllFunction)appDomain.CreateInstanceAndUnwrap(name, typeof(ReflectionAddDiffDllFunction).FullName);
        }

        public Dictionary<string, string> InvokeMethod_Dic(string dllName, string nameSpace, string jsonObject, List<string> anBiaoCustomAreaNameList, string areaName = "")
        {
            remoteLoader.InvokeMethod_Dic(dllName, nameSpace, jsonObject, anBiaoCustomAreaNameList, areaName);
            // This is null when the remote load or call failed, because the remote side clears the
            // dictionary first and sets it only on success.
            return remoteLoader.ResultDic;
        }

        public string InvokeMethod_Str(string dllName, string nameSpace, string jsonObject, List<string> anBiaoCustomAreaNameList, string areaName = "")
        {
            remoteLoader.InvokeMethod_Str(dllName, nameSpace, jsonObject, anBiaoCustomAreaNameList, areaName);
            return remoteLoader.Output;
        }

        public void Unload()
        {
            try
            {
                AppDomain.Unload(appDomain);
                appDomain = null;
            }
            catch (CannotUnloadAppDomainException ex)
            {
                Log.Write2LogFiles("卸载dll时出现异常." + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
    }
}
