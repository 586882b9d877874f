/*
 * Holds the shared check-point contract: Check, Optimize and GetCheckDetail are virtual and return
 * null unless a subclass overrides them. The shorter Check and Optimize overloads fill in the
 * missing arguments and forward to the fuller ones, so a subclass only needs to override the full
 * form. The constructor seeds Guid from the runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 检查点基类：检查（Check）、优化（Optimize）与检查明细（GetCheckDetail），
    /// 以及各检查点共用的段落、定位辅助方法。
    /// </summary>
    public partial class CheckBase
    {
        /// <summary>
        /// 检查点标识（默认为类名）
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// 检查内容描述
        /// </summary>
        public string CheckContent { get; set; }

        public CheckBase()
        {
            // GetType() gives the most-derived runtime type, so each subclass gets its own class
            // name as Guid unless something assigns Guid afterwards.
            Guid = GetType().Name;
        }

        /// <summary>
        /// 检查
        /// </summary>
        public virtual CheckMsg Check(string strFileId, Document doc, object checkPointDetail, FormatInfo queryParam, LayoutCollector layoutCollector, int pageNumber)
        {
            // The default result is null, not a passing CheckMsg, so callers get null for any
            // check point that does not override this.
            return null;
        }

        /// <summary>
        /// 检查（无页码）
        /// </summary>
        public virtual CheckMsg Check(string strFileId, Document doc, object checkPointDetail, FormatInfo queryParam, LayoutCollector layoutCollector)
        {
            // Page 0 is passed when no page number is given. An override of the six-argument
            // overload is still reached through this call.
            return Check(strFileId, doc, checkPointDetail, queryParam, layoutCollector, 0);
        }

        /// <summary>
        /// 优化
        /// </summary>
        public virtual CheckMsg Optimize(Document doc, object checkPointDetail, FormatInfo queryParam, LayoutCollector layoutCollector, int pageNumber)
        {
            // The default is null, so an optimize call on a check point without an override yields
            // no result object.
            return null;
        }

        /// <summary>
        /// 优化（无排版器）
        /// </summary>
        public virtual CheckMsg Optimize(Document doc, object checkPointDetail, FormatInfo queryParam)
        {
            // Forwards a null layoutCollector and page 0. Overrides of the five-argument Optimize
            // receive a null collector when they are reached this way.
            return Optimize(doc, checkPointDetail, queryParam, null, 0);
        }

        /// <summary>
        /// 检查明细
        /// </summary>
        public virtual object GetCheckDetail(FormatInfo queryParam)
        {
            // The default detail is null. CheckOperation.GetdetailResult also lands here when a
            // subclass does not override it.
            return null;
        }
    }
}
