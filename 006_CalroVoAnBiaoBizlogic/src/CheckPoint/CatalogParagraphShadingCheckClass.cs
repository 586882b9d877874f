/*
 * Registers a shading check for catalog paragraphs through the CheckMethod attribute, covering
 * paragraphs, structured document tags and the whole document. It does this through the CheckBase
 * overrides for checking, optimizing and reporting detail. Every method here returns null whatever
 * its arguments, so callers get no message and no detail back.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Lists;
using Aspose.Words.Markup;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
	[CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", GlobalContext.CheckType.NONE, false)]
	public class CatalogParagraphShadingCheckClass : CheckBase
	{
		/// <summary>
		/// The optional run and paragraph default to null, so callers may pass only the text and
		/// layout arguments.
		/// </summary>
		public CheckMsg JudgeCatalogShading(bool blnIsHead, string _text, LayoutCollector layoutCollector, Document doc, int pageNum, FormatInfo titleFormatInfo, Run run = null, Paragraph paragraph = null)
		{

			return null;
		}

		public override CheckMsg Check(string strKey, Document wordDoc, object node, FormatInfo FormatInfo, LayoutCollector layoutCollector, int pageNum)
		{

            return null;

		}

		public override CheckMsg Optimize(Document doc, object node, FormatInfo FormatInfo, LayoutCollector layoutCollector, int pageNum)
		{

            return null;

		}

		public override object GetCheckDetail(FormatInfo FormatInfo)
		{
			return null;
		}

		public List<DocErrorPoint> rtnErrorMsgLst;

		private static CatalogParagraphShadingCheckClass instance;
	}
}
