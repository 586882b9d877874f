/*
 * Defines the contract for Word format checkers: check or optimize an Aspose.Words document
 * against untyped rules and format settings, and report check details.
 */
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Bizlogic;
using Paragraph = Aspose.Words.Paragraph;

namespace DocumentFormat.Checking
{
    interface IDocumentFormatChecker
    {
        /// <summary>
        /// Only Check receives a LayoutCollector, giving it page-layout data that Optimize lacks.
        /// </summary>
        CalroVo.AnBiao.Bizlogic.CheckMsg Check(string docFileName, Aspose.Words.Document doc, object xmlCheckRules, CalroVo.AnBiao.Core.Model.FormatInfo formatInfo, LayoutCollector layout);
        CalroVo.AnBiao.Bizlogic.CheckMsg Optimize(Aspose.Words.Document word, object xmlCheckRules, CalroVo.AnBiao.Core.Model.FormatInfo formatInfo);
        object GetCheckDetail(CalroVo.AnBiao.Core.Model.FormatInfo formatCfg);
    }
}
