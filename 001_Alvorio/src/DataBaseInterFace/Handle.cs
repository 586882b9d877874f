/*
 * Loads DLLs by path and hands out objects of their types. Init reads three DLLs from the core
 * folder and an optional one from the area folder and remembers the types it needs; the Get
 * methods build instances through parameterless constructors and call Initial(areaFolder, Log),
 * returning null when that reports false. Log must be assigned before Init, which writes to it,
 * and every Get method except GetXml2Mem relies on types stored by Init. Loaded assemblies are
 * cached per path in a static dictionary shared by all instances, and an AssemblyResolve handler
 * supplies a few dependencies from the core folder.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using Alvorio.ImportMem;

namespace DataBaseInterFace
{
    /// <summary>
    /// 命名空间中所有实现一个IINIT接口的类，均为和外部打交道的接口
    /// </summary>
    public class Handle
    {
        /// <summary>
        /// 设备程序根目录
        /// </summary>
        string binfolder;
        /// <summary>
        /// 设备程序根目录
        /// </summary>
        public string areaFolder;
        /// <summary>
        /// 日志接口
        /// </summary>
        public ClassLog Log;

        public string[] ArrOtherPdfPath;

        public string PDFName = "";

        System.Type typeMemData;
        System.Type typeff;
        System.Type typeCreateScan;
        System.Type typePdf;
        /// <summary>
        /// Static, so it is shared by every Handle; Init sets it to the extension type when the
        /// optional DLL exists in the area folder and to typeof(int) when it does not.
        /// </summary>
        public static System.Type tp_extend;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="_binfolder">核心程序根目录</param>
        /// <returns></returns>
        public bool Init(string _binfolder, string _areaFolder)
        {
            try
            {
                binfolder = _binfolder;
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                Log.WriteLog("添加资源搜寻目录成功");

                areaFolder = _areaFolder;

                string dllName = "Alvorio.ImportMem.dll";
                string dllDb = "AlvoRio.DataBaseSql.dll";
                string dllScan = "Alvorio.CreatePdf.dll";
                string alDy = "ExtendX.dll";

                // A missing core file makes File.ReadAllBytes throw inside LoadAssemlby, so Init
                // logs the error and returns false.
                Assembly aly_scan = LoadAssemlby(Path.Combine(_binfolder, dllName));

                if (aly_scan == null)
                {
                    Log.WriteLog(dllName + "载入失败");
                }
                else
                {
                    typeMemData = aly_scan.GetType("Alvorio.ImportMem.MemoryData");
                    typeCreateScan = aly_scan.GetType("Alvorio.ImportMem.CreateScan");
                }

                Assembly aly_db = LoadAssemlby(Path.Combine(_binfolder, dllDb));

                if (aly_db == null)
                {
                    Log.WriteLog(dllDb + "载入失败");
                }
                else
                {
                    typeff = aly_db.GetType("AlvoRio.DataBaseSql.AlvorioDataBaseOperator");
                }

                Assembly aly_pdf = LoadAssemlby(Path.Combine(_binfolder, dllScan));

                if (aly_pdf == null)
                {
                    Log.WriteLog(dllScan + "载入失败");
                }
                else
                {
                    typePdf = aly_pdf.GetType("Alvorio.CreatePdf.CreatePdf");
                }

                // Unlike the three core DLLs, this one is looked up in the area folder and is
                // optional.
                string folder_db = Path.Combine(areaFolder, alDy);

                if (File.Exists(folder_db))
                {
                    Assembly aly_ff = LoadAssemlby(folder_db);

                    if (aly_ff == null)
                    {
                        Log.WriteLog(alDy + "载入失败");
                    }
                    else
                    {
                        tp_extend = aly_ff.GetType("IXNOTIA.Extend.CommonExtend");
                    }
                }
                else
                {
                    tp_extend = typeof(int);
                }
                return true;
            }
            catch (Exception err)
            {
                Log.WriteLog("扫描导入器加载指定failed");
                Log.WriteLog(err);
                return false;
            }
        }

        /// <summary>
        /// Keyed by the exact path string, so the same file requested again returns the cached
        /// assembly instead of a second copy; the lock keeps concurrent Init calls from adding the
        /// same key twice.
        /// </summary>
        static Dictionary<string, Assembly> Assemblys = new Dictionary<string, Assembly>();
        private Assembly LoadAssemlby(string folder_db)
        {
            lock (Assemblys)
            {
                if (Assemblys.ContainsKey(folder_db))
                {
                    return Assemblys[folder_db];
                }
                else
                {
                    // Loading from the byte array rather than the path means the loader does not
                    // keep the file on disk open.
                    Assembly aly_ff = Assembly.Load(File.ReadAllBytes(folder_db));
                    Assemblys.Add(folder_db, aly_ff);
                    string str = string.Format("load程序集{0} Version{1}", folder_db, aly_ff.GetName().Version);
                    Log.WriteLog(str);
                    return aly_ff;

                }
            }


        }

        /// <summary>
        /// 获得内存数据的接口
        /// </summary>
        /// <returns></returns>
        public IXml2Memery GetXml2Mem()
        {
            // A first Import is initialised to read ClassName; when ClassName names a type in this
            // assembly, an instance of that type replaces the first one and is initialised in
            // turn. An empty ClassName returns the first Import, and a failed Initial at either
            // step gives null.
            Import import = new Import();
            if (import.Initial(areaFolder, Log))
            {
                if (!string.IsNullOrEmpty(import.ClassName))
                {
                    var reflectClass = Assembly.GetExecutingAssembly().GetType(import.ClassName);
                    import = reflectClass.GetConstructor(new Type[] { }).Invoke(null) as Import;
                    if (import.Initial(areaFolder, Log))
                    {
                        return import;
                    }
                }
                else
                {
                    return import;
                }
            }
            return null;

        }
        /// <summary>
        /// 获得内存数据到数据库的导入器
        /// </summary>
        /// <param name="iszb">标志位，导入用的，标面图层需要转标志</param>
        /// <returns></returns>
        public IImport GetMem2Db(bool iszb)
        {
            IImport import = null;
            // iszb true builds the MemoryData type and false the CreateScan type; both come from
            // the same DLL.
            if (iszb)
                import = typeMemData.GetConstructor(new Type[] { }).Invoke(null) as IImport;
            else
                import = typeCreateScan.GetConstructor(new Type[] { }).Invoke(null) as IImport;

            // The cast to IInit runs the shared initialisation step before the object is returned.
            if ((import as IInit).Initial(areaFolder, Log))
            {
                return import;
            }
            return null;
        }

        /// <summary>
        /// 获得导出成果表的接口
        /// </summary>
        /// <returns></returns>
        public IQingBiao GetQingBiao()
        {
            IQingBiao import = typeff.GetConstructor(new Type[] { }).Invoke(null) as IQingBiao;
            if ((import as IInit).Initial(areaFolder, Log))
            {
                return import;
            }
            return null;
        }

        public ICreatePdf GetCreatePdf()
        {
            ICreatePdf import = typePdf.GetConstructor(new Type[] { }).Invoke(null) as ICreatePdf;
            if ((import as IInit).Initial(areaFolder, Log))
            {
                return import;
            }
            return null;
        }

        /// <summary>
        /// Called when the runtime cannot find an assembly. It matches the requested name by prefix
        /// and loads a fixed file name from the core folder; returning null for any other name lets
        /// the normal load failure go ahead.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name.StartsWith("Alvorio.DataBaseSql"))
            {
                Assembly data = Assembly.LoadFile(Path.Combine(binfolder, "Alvorio.DataBaseSql.dll"));
                Log.WriteLog("加载导入器Epoint.DataBaseSql.dll成功");
                return data;
            }
            if (args.Name.StartsWith("IXNOTIA.Extend"))
            {
                Assembly data = Assembly.LoadFile(Path.Combine(binfolder, "IXNOTIA.Extend.dll"));
                Log.WriteLog("加载导入器Epoint.DataBaseSql.dll成功");
                return data;
            }
            if (args.Name.StartsWith("Microsoft.Office"))
            {
                Assembly data = Assembly.LoadFile(Path.Combine(binfolder, "Microsoft.Office.Interop.Excel.dll"));
                Log.WriteLog("加载导入器Epoint.DataBaseSql.dll成功");
                return data;
            }
            return null;
        }
    }
}
