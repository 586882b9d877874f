/*
 * Converts the detail lists of a project node to and from protobuf bytes, and loads a protobuf
 * helper assembly embedded as a resource when the runtime cannot find it. InitialByte packs
 * ListFbfx and ListRcjhzMx into binaryArr and binaryArr_rcj. InitialDwgc clears the node through
 * DeleteData and rebuilds both lists from those bytes, guarded by the node's hasInitial flag. All
 * three act only on nodes whose Lb is 3. XmData is the project root holding Dwgc nodes, and Dwgc
 * stores its fields in a string dictionary plus typed lists, with only two lists carrying protobuf
 * tags.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Data.SqlClient;
using System.IO;
using DataBaseInterFace;
using System.Runtime.CompilerServices;



namespace DataBaseInterFace.Model
{
    /// <summary>
    /// 数据库对象CRUD操作 及DB-VO转换静态工具类
    /// </summary>
    public class DataOperate
    {
        /// <summary>
        /// Process-wide cache of the embedded assembly; it stays null until LoadAssembly reads it
        /// successfully.
        /// </summary>
        private static Assembly _assemblyDll;
        /// <summary>
        /// Cached reflection lookups made by GetProtoDeserialize; each stays null until its first
        /// successful lookup.
        /// </summary>
        private static MethodInfo _miProtoDeserialize;
        private static MethodInfo _miProtoDeserializeWithLengthPrefix;
        /// <summary>
        /// 静态构造
        /// 将dll资源内的dll方法通过反射调用
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static DataOperate()
        {
            // The static constructor runs before DataOperate is first used, so the handler is
            // registered only from that point on.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }
        /// <summary>
        /// 针对资源文件内的Dll，在反射调用前将Dll加载入内存，虽然只加载一次，效率并无影响
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            // The runtime raises AssemblyResolve only after normal probing fails. Any requested
            // name starting with TCZFProtobuf, including a full versioned name, gets the embedded
            // assembly; other names return null.
            if (args.Name.StartsWith("TCZFProtobuf"))
            {
                // A null type name loads and caches the assembly without looking up a type. If the
                // resource read comes up short, _assemblyDll stays null and resolution fails.
                LoadAssembly(null);
                return _assemblyDll;
            }
            return null;
        }

        #region 非微项(基坑)模式时将对象序列化成二进制存储数据库，读取数据库 ：
        /// <summary>
        /// 非微项(基坑)模式时，从二进制反序列化
        /// </summary>
        /// <param name="dwgc"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool InitialDwgc(Dwgc dwgc)
        {
            if (dwgc.Lb != 3 )//只有单位工程节点才序列化数据
            {
                return true;
            }

            // Dwgc.hasInitial starts true, so a new node is decoded only after DeleteData or an
            // explicit reset to false.
            if (dwgc.hasInitial)
            {
                return true;//已初始化
            }
            // DeleteData empties the lists and clears hasInitial first, so a decoding failure
            // leaves the node emptied and marked uninitialized.
            try
            {
                //避免重复反序列化
                DeleteData(dwgc);

                // The bytes must hold a QingBiaoData root whose Children are the list items, which
                // is the shape InitialByte writes.
                using (MemoryStream ms = new MemoryStream(dwgc.binaryArr))
                {
                    QingBiaoData root = ProtoBuf.Serializer.Deserialize<QingBiaoData>(ms);
                    dwgc.ListFbfx.Clear();
                    // Items are copied into the existing list instance, so other references to
                    // ListFbfx remain valid.
                    dwgc.ListFbfx.AddRange(root.Children);
                }
                using (MemoryStream ms = new MemoryStream(dwgc.binaryArr_rcj))
                {
                    QingBiaoData root = ProtoBuf.Serializer.Deserialize<QingBiaoData>(ms);
                    dwgc.ListRcjhzMx.Clear();
                    dwgc.ListRcjhzMx.AddRange(root.Children);

                }
                // Set only after both byte arrays decode without error.
                dwgc.hasInitial = true;//标记为已初始化
                return true;
            }
            catch (Exception e)
            {
                // The wrapper carries only the original message text.
                throw new Exception("解析数据出错，原因：" + e.Message);
            }
        }
        /// <summary>
        /// Inverse of InitialDwgc: each list is wrapped as the Children of a temporary root, giving
        /// the shape InitialDwgc expects. It leaves hasInitial untouched and needs both lists to be
        /// non-null.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool InitialByte(Dwgc dwgc)
        {
            if(dwgc.Lb!=3 )//只有单位工程节点才序列化数据
            {
                return true;
            }
            try
            {
                using (MemoryStream msFbFx = new MemoryStream())
                {
                    QingBiaoData root = new QingBiaoData();
                    root.Children.AddRange(dwgc.ListFbfx);
                    ProtoBuf.Serializer.Serialize(msFbFx, root);
                    // ToArray copies the written bytes, so the array stays usable after the stream
                    // is disposed.
                    dwgc.binaryArr = msFbFx.ToArray();
                }
                using (MemoryStream msRcj = new MemoryStream())
                {
                    QingBiaoData root = new QingBiaoData();
                    root.Children.AddRange(dwgc.ListRcjhzMx);
                    ProtoBuf.Serializer.Serialize(msRcj, root);
                    dwgc.binaryArr_rcj = msRcj.ToArray();
                }
                return true;
            }
            catch (Exception e)
            {
                throw new Exception("序列化数据出错，原因：" + e.Message);
            }
        }
        /// <summary>
        /// Clears the Children and ListRcj of each top-level ListFbfx item before clearing the
        /// list, so those objects are emptied even where they are still referenced elsewhere;
        /// ListRcjhzMx items are removed only at list level. Resetting hasInitial lets the next
        /// InitialDwgc rebuild.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void DeleteData(Dwgc dwgc)
        {
            if(dwgc.Lb!=3 )// 只有单位工程节点才序列化数据
            {
                return;
            }
            foreach (QingBiaoData model in dwgc.ListFbfx)
            {
                model.Children.Clear();
                model.ListRcj.Clear();
            }
            dwgc.ListFbfx.Clear();
            dwgc.ListRcjhzMx.Clear();
            dwgc.hasInitial = false;//标记为未初始化
        }
        #endregion

        /// <summary>
        /// Assembly Load 
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static Type LoadAssembly(string typeName)
        {
            // Loads once, then reuses the cached assembly. The resource length is cast to int and
            // read in a single Read call, and a short read caches nothing, so a later call tries
            // again.
            if (_assemblyDll == null)
            {
                var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DataBaseInterFace.TCZFProtobuf.dll");
                int length = (int)stream.Length;
                byte[] bytes = new byte[length];
                if (stream.Read(bytes, 0, length) != length)
                {
                    return null;
                }
                _assemblyDll = Assembly.Load(bytes);
            }

            Type result = null;
            // Null or empty typeName only ensures loading and returns null; GetType returns null
            // for an unknown type name.
            if (!string.IsNullOrEmpty(typeName))
            {
                result = _assemblyDll.GetType(typeName);
            }
            return result;

        }
        /// <summary>
        /// 获取反射方法，true泛型方法，false非泛型方法
        /// </summary>
        /// <param name="isGeneric"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static MethodInfo GetProtoDeserialize(bool isGeneric)
        {
            if (isGeneric)
            {
                // Scans public methods for the first generic Deserialize taking two parameters
                // whose first is exactly Stream, then closes it over Dwgc. If none matches, the
                // cache stays null and the scan repeats on the next call.
                if (_miProtoDeserializeWithLengthPrefix == null)
                {
                    Type t = LoadAssembly("DuanTu.ProtobufCental");
                    foreach (MethodInfo method in t.GetMethods())
                    {
                        if (method.IsGenericMethod && method.Name == "Deserialize")
                        {
                            ParameterInfo[] parameters = method.GetParameters();
                            if (parameters.Length == 2 && parameters[0].ParameterType == typeof(Stream))
                            {
                                _miProtoDeserializeWithLengthPrefix = method.MakeGenericMethod(typeof(Dwgc));
                                break;
                            }
                        }
                    }
                }
                return _miProtoDeserializeWithLengthPrefix;
            }
            else
            {
                if (_miProtoDeserialize == null)
                {
                    // Looks up ProtoDeserialize by its exact (Type, Stream) signature; GetMethod
                    // returns null when no method matches.
                    _miProtoDeserialize = LoadAssembly("DuanTu.ProtobufCental").GetMethod("ProtoDeserialize", new Type[] { typeof(Type), typeof(Stream) });
                }
                return _miProtoDeserialize;
            }
        }

    }


    /// <summary>
    /// Project root. The constructor adds a placeholder Dwgc of Lb 1 as the first element of
    /// gGcList and gives its DicData to Xmxx.
    /// </summary>
    public class XmData:ModelBase
    {
        public bool isByDwgc;
        public string dwGuid;
        public string biaoduan;
        /// <summary>
        /// 二进制序列化后是否已经执行了初始化工作
        /// </summary>
        public bool hasInitial;
        private List<Dwgc> _gGcList;
        public List<Dwgc> gGcList
        {
            get { return _gGcList; }
            set { _gGcList = value; }
        }
        private QingBiaoData _Xmxx;

        public QingBiaoData Xmxx
        {
            get { return _Xmxx; }
            set { _Xmxx = value; }
        }
        private QingBiaoData _Ztbxx;

        public QingBiaoData Ztbxx
        {
            get { return _Ztbxx; }
            set { _Ztbxx = value; }
        }
        public List<QingBiaoData> QtxxList;
        public Dwgc xmdw;
        /// <summary>
        /// Uses str2decimal when set, otherwise Decimal.TryParse with the current culture: for
        /// example, "1234.56" yields 1234.56, while "abc" throws with the raw text in the message.
        /// </summary>
        public decimal Zzj
        {
            get
            {
                decimal tmp = 0;
                if (str2decimal!=null)
                {
                    tmp = str2decimal(Ztbxx.DicData["ZZJ"]);
                }
                else 
                {
                    if (!Decimal.TryParse(Ztbxx.DicData["ZZJ"], out tmp))
                    {
                        throw new Exception("转换总造价字符串失败，原因：" + Ztbxx.DicData["ZZJ"]);
                    }
                }
              
                return tmp;
            }
        }
        /// <summary>
        /// Optional converter for the ZZJ text; any exception it throws propagates unchanged.
        /// </summary>
        public Func<string, decimal> str2decimal;
        public XmData()
            : base()
        {
            gGcList = new List<Dwgc>();
            Xmxx = new QingBiaoData();
            Ztbxx = new QingBiaoData();
            QtxxList = new List<QingBiaoData>();
            // Lb 1 is not 3, so InitialDwgc, InitialByte and DeleteData all skip this node.
            xmdw = new Dwgc(1);//任意
            Xmxx.DicData = xmdw.DicData;
            gGcList.Add(xmdw);
        }
    }
    /// <summary>
    /// 工程对象
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class Dwgc : IDicData
    {
        public bool isMatch;
        /// <summary>
        /// 二进制序列化后是否已经执行了初始化工作
        /// </summary>
        public bool hasInitial = true;
        public int Level;//节点编号
        public int Cslb;//措施类别
        public bool isWriteend;//是否已写出（分步存储）
        public string LproElementName;//生成本工程的配置类别
        /// <summary>
        /// InitialByte writes binaryArr from ListFbfx and binaryArr_rcj from ListRcjhzMx, and
        /// InitialDwgc reads them back.
        /// </summary>
        public byte[] binaryArr;
        public byte[] binaryArr_rcj;

        private Dictionary<string, string> _DicData;
        public List<QingBiaoData> ListQtxx;
        public Func<string, decimal> str2decimal;

        /// <summary>
        /// Created lazily and never null. There is no setter, so every write goes through the
        /// returned dictionary.
        /// </summary>
        public Dictionary<string, string> DicData
        {
            get
            {
                if (_DicData == null)
                {
                    _DicData = new Dictionary<string, string>();
                }
                return _DicData;
            }
        }

        private XmData _xmParent;

        public XmData xmParent
        {
            get { return _xmParent; }
            set { _xmParent = value; }
        }

        public Dwgc Parent;
        /// <summary>
        /// 直接子节点
        /// </summary>
        private List<Dwgc> _Children;
        /// <summary>
        /// 直接子节点
        /// </summary>
        public List<Dwgc> Children
        {
            // Created lazily on first read, so it is never null.
            get
            {
                if (_Children == null)
                {
                    _Children = new List<Dwgc>();
                }
                return _Children;
            }
        }

        public int Lb;//节点类型，列别
        private int _DfbfxLb = -1;

        /// <summary>
        /// 子目过度类
        /// </summary>
        public Dictionary<string, decimal> Qfblb;
        /// <summary>
        /// Same conversion rule as XmData.Zzj; a missing ZZJ key throws KeyNotFoundException before
        /// any conversion.
        /// </summary>
        public decimal Zzj
        {
            get
            {
                decimal tmp = 0;
                if (str2decimal != null)
                {
                    tmp = str2decimal(DicData["ZZJ"]);
                }
                else
                {
                    if (!Decimal.TryParse(DicData["ZZJ"], out tmp))
                    {
                        throw new Exception("转换总造价字符串失败，原因：" + DicData["ZZJ"]);
                    }
                }
                return tmp;
            }
        }
        /// <summary>
        /// Each of these accessors reads DicData by a fixed key and throws KeyNotFoundException
        /// when that key is absent.
        /// </summary>
        public string Bh
        {
            get { return DicData["BH"]; }
        }
        public string Mc
        {
            get { return DicData["MC"]; }
        }
        public string SoftNum
        {
            get { return DicData["SOFTNUM"]; }
        }
        public string MachineKey
        {
            get { return DicData["MACHINEKEY"]; }
        }
        public string DogNum
        {
            get { return DicData["DOGNUM"]; }
        }
        public string Zy
        {
            get { return DicData["ZY"]; }
        }
        private List<QingBiaoData> _ListJjcx;

        public List<QingBiaoData> ListJjcx
        {
            get { return _ListJjcx; }
            set { _ListJjcx = value; }
        }
        private List<QingBiaoData> _ListFbfx;
        /// <summary>
        /// Only ListFbfx and ListRcjhzMx carry protobuf tags, 1 and 2, so protobuf serialization of
        /// a Dwgc includes just these two lists. Tags must stay unchanged for stored bytes to
        /// decode.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public List<QingBiaoData> ListFbfx
        {
            get { return _ListFbfx; }
            set { _ListFbfx = value; }
        }
        private List<QingBiaoData> _ListCsxm;

        public List<QingBiaoData> ListCsxm
        {
            get { return _ListCsxm; }
            set { _ListCsxm = value; }
        }
        private List<QingBiaoData> _ListDwhz;

        public List<QingBiaoData> ListDwhz
        {
            get { return _ListDwhz; }
            set { _ListDwhz = value; }
        }
        private List<QingBiaoData> _ListDxhz;

        public List<QingBiaoData> ListDxhz
        {
            get { return _ListDxhz; }
            set { _ListDxhz = value; }
        }
        private List<QingBiaoData> _ListGfsj;

        public List<QingBiaoData> ListGfsj
        {
            get { return _ListGfsj; }
            set { _ListGfsj = value; }
        }
        private List<QingBiaoData> _ListQtxm;

        public List<QingBiaoData> ListQtxm
        {
            get { return _ListQtxm; }
            set { _ListQtxm = value; }
        }
        private List<QingBiaoData> _ListQtxmEx;

        public List<QingBiaoData> ListQtxmEx
        {
            get { return _ListQtxmEx; }
            set { _ListQtxmEx = value; }
        }
        private List<QingBiaoData> _ListRcjhzMx;

        [ProtoBuf.ProtoMember(2)]
        public List<QingBiaoData> ListRcjhzMx
        {
            get { return _ListRcjhzMx; }
            set { _ListRcjhzMx = value; }
        }

        /// <summary>
        /// Leaves every list and Qfblb null; only DicData and Children become available lazily.
        /// </summary>
        public Dwgc()
        { }
        /// <summary>
        /// Creates every list and Qfblb empty. Passing 3 as lb is what makes the serialization
        /// methods act on this node.
        /// </summary>
        public Dwgc(int lb)
        {
            Lb = lb;
            ListFbfx = new List<QingBiaoData>();
            ListCsxm = new List<QingBiaoData>();
            ListDwhz = new List<QingBiaoData>();
            ListGfsj = new List<QingBiaoData>();
            ListDxhz = new List<QingBiaoData>();
            ListQtxmEx = new List<QingBiaoData>();
            ListQtxm = new List<QingBiaoData>();
            ListRcjhzMx = new List<QingBiaoData>();
            ListJjcx = new List<QingBiaoData>();
            ListQtxx = new List<QingBiaoData>();
            Qfblb = new Dictionary<string, decimal>();
        }
    }
}
