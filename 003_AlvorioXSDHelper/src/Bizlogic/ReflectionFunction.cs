/*
 * Calls an area-specific method by reflection. GetInstance turns the area code into a class name
 * and falls back to a fixed type when none resolves. GetInvokeMethod then instantiates that type
 * and invokes the named one-string method with the JSON text.
 */
using CalroVo.ZTBIntelligentEvaluation.Common;
using System;
using System.Reflection;
namespace Alvorio.XSDHelper.Bizlogic
{
    public class ReflectionFunction
    {

        /// <summary>
        /// 类型反射执行
        /// </summary>
        /// <param name="areaCode">调用的地区编码</param>
        /// <param name="methodName">调用的方法名称</param>
        /// <param name="jsonObject">json数据对象</param>
        public string GetInvokeMethod(string areaCode, string methodName, string jsonObject)
        {
            string reInvokeStr = null;
            try
            {
                Type myType = GetInstance(areaCode);
                // Matches only a public method with exactly one string parameter; a miss leaves
                // methodInfo null, so the Invoke below throws into the catch.
                MethodInfo methodInfo = myType.GetMethod(methodName, new Type[] { typeof(string) });
                // The resolved type needs a public parameterless constructor.
                object o = Activator.CreateInstance(myType);
                object[] parameters ={
                jsonObject
            };
                reInvokeStr = (string)methodInfo.Invoke(o, parameters);
            }
            catch (Exception e)
            {
                Log.Write2LogFiles("error!methodName" + methodName + System.Environment.NewLine + e.Message + System.Environment.NewLine + e.StackTrace);
            }
            // Stays null when any step fails, since the catch only logs.
            return reInvokeStr;
        }

        /// <summary>
        /// 获取地区对象实例
        /// </summary>
        private Type GetInstance(string DQXiaQu)
        {
            // Area code "X" yields "Alvorio.XSDHelper.Bizlogic.XFunction"; without an assembly
            // name, Type.GetType searches only the calling assembly and core library, returning
            // null on a miss.
            string strClassPath = "Alvorio.XSDHelper.Bizlogic." + DQXiaQu + "Function";
            Type myType = Type.GetType(strClassPath);
            if (null == myType)
            {
                myType = Type.GetType("Alvorio.XSDHelper.Common.AreaXSDInfo");
            }
            return myType;
        }
    }

}
