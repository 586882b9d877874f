/*
 * Turns a JSON request into a method call on a page class. It parses the JSON into one row, copies
 * the database settings and the region name into GlobalContent, and picks a region-specific
 * subclass of the named class if one exists. It then creates an instance, fills the three
 * protected request fields, and invokes the named method with the raw JSON string. The chosen type
 * must derive from IFactoryBase, have a public parameterless constructor and have a public method
 * that takes one string.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using System.Data.Common;
using System.Reflection;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.Core.Global;

namespace Alvorio.FuZhu.PingBiao.Core.IFactory
{
    /// <summary>
    /// 通过基础类属性，建立派生类
    /// </summary>
    public class IFactoryBase
    {
        /// <summary>
        /// 报价分析ID（前端传入）
        /// </summary>
        protected string BaoJiaFenXiId { get; set; }
        /// <summary>
        /// 标段GUID（前端传入）
        /// </summary>
        protected string BiaoDuanGuid { get; set; }
        /// <summary>
        /// 页面ID（前端传入）
        /// </summary>
        protected string ID { get; set; }
        /// <summary>
        /// 读取前端传入的参数，未传入时为null
        /// </summary>
        private static string GetJsonValue(DataRow Data, string Name)
        {
            // A key absent from the JSON has no column, so it yields null instead of the exception
            // the row indexer would throw.
            return Data.Table.Columns.Contains(Name) ? Data[Name].ToString() : null;
        }
        /// <summary>
        /// 通过类名生成类对象
        /// </summary>
        /// <param name="FolderName">文件夹名称</param>
        /// <param name="ClassName">类</param>
        /// <returns>返回类名的类对象</returns>
        private Type CreateDataBase(string FolderName, string ClassName)
        {
            string Name = "";
            Type BaseType = null;
            bool IsInvalid = false;
            Type ReturnAssembly = null;
            //读取类：地区文件夹下派生自该类的实现类
            Name = ClassName.Substring(0, ClassName.LastIndexOf('.')).Replace(".WebForm.", "." + FolderName + ".");
            // Only the assembly of the named class is searched, and the first match in GetTypes
            // order wins. ClassName must be resolvable by Type.GetType, or this line throws.
            BaseType = Array.Find(Type.GetType(ClassName).Assembly.GetTypes(), t => t.Namespace == Name && t.IsSubclassOf(Type.GetType(ClassName)));
            // True when a regional subclass was found.
            IsInvalid = BaseType != null;
            //是否能够读取
            if (IsInvalid == false)
            {
                //无法读取时直接按类名读取
                BaseType = Type.GetType(ClassName);
            }
            ReturnAssembly = BaseType;
            return ReturnAssembly;
        }
        /// <summary>
        /// 从JSON中建立一个类对象
        /// </summary>
        /// <param name="JsonObject">从前端传入的JSON对象</param>
        /// <returns>指定类对象</returns>
        protected object GetObjectByJsonBase(string JsonObject,string classname)
        {
            DataRow Data = Json.JsonHelper.JsonToDataRow(JsonObject);            
            // FullName is required, as are METHODNAME, DBPath and DBType; a missing key makes the
            // row indexer throw. FullName serves as both the region folder name and XiaQuCode.
            string FullName = Data["FullName"].ToString();
            string MethodName = Data["METHODNAME"].ToString();
            GlobalContent.DBPath = Data["DBPath"].ToString();
            GlobalContent.DBType = new DBTypeCheck().ServiceSwitch(Data["DBType"].ToString());
            GlobalContent.XiaQuCode = FullName;
            GlobalContent.MethodName = MethodName;
            //获取实现类
            Type MyAssembly = CreateDataBase(FullName, classname);
            // Factory is null when no public method with this name takes exactly one string, and
            // Invoke then fails.
            MethodInfo Factory = MyAssembly.GetMethod(MethodName, new Type[] { typeof(string) });
            object obj = Activator.CreateInstance(MyAssembly);
            IFactoryBase Page = (IFactoryBase)obj;
            // These are assigned after construction, so the constructor cannot read them.
            Page.BaoJiaFenXiId = GetJsonValue(Data, "BaoJiaFenXiId");
            Page.BiaoDuanGuid = GetJsonValue(Data, "BiaoDuanGuid");
            Page.ID = GetJsonValue(Data, "ID");
            return Factory.Invoke(obj, new object[] { JsonObject });
        }
    }
}
