using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;
using System.Windows.Forms;
using Newtonsoft.Json;
using Aspose.Words.Drawing;
using CalroVo.AnBiao;
using Aspose.Words.Fields;
using System.Diagnostics.Eventing.Reader;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 左端缩进（自动编号）
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class IndentLeftAutoCheckClass : CheckBase
    {
        #region 变量

        private string ruleValue;
        private string findRuleValue;

        /// <summary>
        /// Created with the instance, so it starts empty rather than null.
        /// </summary>
        public Dictionary<string, string> IndentUnitDic = new Dictionary<string, string>();

        #endregion 变量

        #region 事件

        /// <summary>
        /// Static, so one value is shared by all instances of this check.
        /// </summary>
        private static IndentLeftAutoCheckClass _instance = null;

        /// <summary>
        /// 检测接口
        /// </summary>
        /// <param name="sVerifyRule">规则</param>
        /// <param name="doc">word文档</param>
        /// <param name="checkDetail">检测细节</param>
        /// <param name="formatInfo">检测的格式类型</param>
        /// <param name="layoutCollector">分页后的布局的信息</param>
        /// <param name="pages">指定要检测的页数</param>
        /// <returns></returns>
        public override CheckMsg Check(string sVerifyRule, Document doc, object checkDetail, FormatInfo formatInfo, LayoutCollector layoutCollector, int pages)
        {
            // Returns a new, empty CheckMsg on every call, so callers always get a non-null
            // result; the rule, document and layout are not read.
            return new CheckMsg();

        }

        /// <summary>
        /// 优化接口
        /// </summary>
        /// <param name="doc">word文档</param>
        /// <param name="checkDetail">优化细节</param>
        /// <param name="formatInfo">优化的格式类型</param>
        /// <param name="layoutCollector">分页后的布局的信息</param>
        /// <param name="pages">指定要处理的页数</param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object checkDetail, FormatInfo formatInfo, LayoutCollector layoutCollector, int pages)
        {
            // Returns null for every input, and the document is left unchanged.
            return null;
        }

        /// <summary>
        /// 获取检测细节
        /// </summary>
        /// <param name="formatInfo">检测的格式类型</param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // A new, empty object on each call, so no detail is shared between calls and none
            // carries data.
            return new object();
        }

        #endregion 事件

        #region 方法
        /// <summary>
        /// 检测规则值计算
        /// </summary>
        /// <param name="formatInfo"></param>
        public void GetValueAndUnit(FormatInfo formatInfo)
        {
        }


        #endregion 方法
    }
    /// <summary>
    /// 左端缩进
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class IndentLeftCheckClass : CheckBase
    {
        #region 变量

      
        /// <summary>
        /// Neither dictionary is created here, so both start as null until something assigns them.
        /// </summary>
        public Dictionary<string, object> IndentDic;
        public Dictionary<string, string> IndentDicDetail;
       

        #endregion 变量

        #region 事件

        /// <summary>
        /// Static, so one value is shared by all instances of this check.
        /// </summary>
        private static IndentLeftCheckClass _instance = null;
       
        /// <summary>
        /// 检测接口
        /// </summary>
        /// <param name="sVerifyRule">规则</param>
        /// <param name="doc">word文档</param>
        /// <param name="checkDetail">检测细节</param>
        /// <param name="formatInfo">检测的格式类型</param>
        /// <param name="layoutCollector">分页后的布局的信息</param>
        /// <param name="pages">指定要检测的页数</param>
        /// <returns></returns>
        public override CheckMsg Check(string sVerifyRule, Document doc, object checkDetail, FormatInfo formatInfo, LayoutCollector layoutCollector, int pages)
        {
            // Unlike the auto-numbered check, this returns null, so any caller must null-check the
            // result before reading it.
            return null;
        }

        /// <summary>
        /// 优化接口
        /// </summary>
        /// <param name="doc">word文档</param>
        /// <param name="checkDetail">优化细节</param>
        /// <param name="formatInfo">优化的格式类型</param>
        /// <param name="layoutCollector">分页后的布局的信息</param>
        /// <param name="pages">指定要处理的页数</param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object checkDetail, FormatInfo formatInfo, LayoutCollector layoutCollector, int pages)
        {
            // Returns null for every input, and the document is left unchanged.
            return null;
        }

        /// <summary>
        /// 获取检测细节
        /// </summary>
        /// <param name="formatInfo">检测的格式类型</param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // A new, empty object on each call, carrying no data.
            return new object();
        }

        #endregion 事件
    }
}
