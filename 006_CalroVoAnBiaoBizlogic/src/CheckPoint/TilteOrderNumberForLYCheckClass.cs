/*
 * A check point whose checking is switched off. Check returns null instead of a CheckMsg, Optimize
 * returns a pass marked "-", and only GetCheckDetail has content: a fixed JSON description of the
 * appendix title-number rule.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Aspose.Words.Drawing;
using Newtonsoft.Json.Linq;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using System.Text;
using Aspose.Words;
using Aspose.Words.Layout;


namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Doc", "Doc", "", CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE)]
    public class TilteOrderNumberForLYCheckClass : CheckBase
    {
        /// <summary>
        /// 返回的问题点集合
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;
        public Encoding encode;

        #region 校验方法或过程

        public override CheckMsg Check(string docid, Document doc, object nodes, FormatInfo formatInfo, LayoutCollector layoutCollector, int checkProcessPercent)
        {
            //不再校验此方法
            return null;
        }

        public override CheckMsg Optimize(Document doc, object nodes, FormatInfo formatInfo, LayoutCollector layoutCollector, int checkProcessPercent)
        {
            return CheckMsg.NewInstance(true, CheckRiskResult.PASS, "-");
        }

        #endregion
        /// <summary>
        /// 描述
        /// </summary>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // The detail is a constant and formatInfo is not read, so every call returns the same
            // single-key object under "A".
            string JSON = @"{""A"": ""附录一级条题编号组合的错误，在条题标题处添加空半角空格""}";
            return JObject.Parse(JSON);
        }
    }
}
