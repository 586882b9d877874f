/*
 * Defines a document check point that targets Aspose.Words Run nodes. It is registered through the
 * CheckMethod attribute and fills the Check, Optimize and GetCheckDetail hooks of CheckBase. A
 * separate CheckBold helper takes one run and the format configuration.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Run", "Run", true)]
    public class FontBoldForDiffDocCheckClass : CheckBase
    {
		public override CheckMsg Check(string fileName, Document document, object docInfo, FormatInfo checkConfig, LayoutCollector layoutCollector, int bookType)
        {
			return null;
        }

		/// <summary>
		/// 检查加粗
		/// </summary>
		public bool CheckBold(Run run, FormatInfo checkConfig)
        {
			return true;
        }

        /// <summary>
        /// 优化
        /// </summary>
        public override CheckMsg Optimize(Document document, object docInfo, FormatInfo checkConfig, LayoutCollector layoutCollector, int bookType)
        {
			return null;
        }

		/// <summary>
		/// A public field, so every caller holding the same instance reads and changes one shared
		/// error-point list.
		/// </summary>
		public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

		/// <summary>
		/// 检查结果明细
		/// </summary>
		public override object GetCheckDetail(FormatInfo configInfo)
        {
			return null;
        }
    }
}
