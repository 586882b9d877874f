using Aspose.Words;
using Aspose.Words.Layout;
using Oscar.Attributes;
using Oscar.Data;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Util;
using CalroVo.AnBiao.Bizlogic.CheckPoint;
using CalroVo.AnBiao.Core.Service;
using CalroVo.Core.Util;
using CalroVo.AnBiao.App.Share;
using System.Windows;
using CalroVo.AnBiao.Core.Model.WpsParam;
using EpSignature;
using Newtonsoft.Json;
using Oscar.Data.Interface;
using Oscar.Data.Util;
using CalroVo.AnBiao.Core.Model.CheckParam.GBT;
using CalroVo.Core.Util.TimeTrace;
using Aspose.Words.Fields;
using CalroVo.AnBiao.Core.FormatMethod.Base;
using CalroVo.AnBiao.Core.Util.Log;
using CalroVo.AnBiao.Core.Callback.Interface;
using CalroVo.AnBiao.Core.Exceptions;
using CalroVo.TemplateModel;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// Section-level check point for the bottom margin compared across several tender documents.
    /// Through its CheckBase overrides it offers a check, an optimisation and a detail view.
    /// </summary>
    [CheckMethod("Section", "Section", "", GlobalContext.CheckType.NONE, false)]
    public class MarginBottomForDiffDocCheckClass : CheckBase
    {
        public override CheckMsg Check(string strCheckName, Document doc, object objParam, FormatInfo formatInfo, LayoutCollector layoutColor, int docType)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object objParam, FormatInfo formatInfo, LayoutCollector layoutColor, int docType)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
