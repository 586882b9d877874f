/*
 * Declares the contract for a format checker over an Aspose.Words document, with the layout
 * collector passed in so page positions can be read. Both Check and Optimize report through a
 * CheckMsg.
 */
using System;
using System.Runtime.CompilerServices;

namespace FormatChecking
{
    internal interface IFormatChecker
    {
        CalroVo.AnBiao.Bizlogic.CheckMsg Check(String name, Aspose.Words.Document document, Object setting, CalroVo.AnBiao.Core.Model.FormatInfo formatInfo, Aspose.Words.Layout.LayoutCollector layoutCollector, Int32 index);
        CalroVo.AnBiao.Bizlogic.CheckMsg Optimize(Aspose.Words.Document document, Object setting, CalroVo.AnBiao.Core.Model.FormatInfo formatInfo, Aspose.Words.Layout.LayoutCollector layoutCollector, Int32 index);
        /// <summary>
        /// Returns an untyped detail object, so callers must know the concrete type that each
        /// implementation produces.
        /// </summary>
        object GetCheckDetail(CalroVo.AnBiao.Core.Model.FormatInfo formatInfo);
    }
}
