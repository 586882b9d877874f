/*
 * Registers a check through the CheckMethod attribute for paragraphs, structured document tags and
 * the whole document, and fills two static lookup tables once, in the static constructor, before
 * the class is first used. One table maps the three Aspose LineSpacingRule values to text keys;
 * the other maps spacing keys to text keys. The judge, check, optimize and detail methods all
 * return null, and FitLineSpacing returns true, so none of them reads these tables or the layout
 * and format data passed in.
 */
using Aspose.Words;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
	[CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", GlobalContext.CheckType.NONE, false)]
	public class CatalogParagraphLineSpacingCheckClass : CheckBase
	{
		static CatalogParagraphLineSpacingCheckClass()
		{
			// Two entries share text keys across the tables: Exactly and lineSpacingKey1 both give
			// "lineSpacingRuleText2", and Multiple and lineSpacingKey3 both give
			// "lineSpacingRuleText3".
			LineSpacingRuleDetail = new Dictionary<LineSpacingRule, string>
			{
				{ LineSpacingRule.AtLeast, "lineSpacingRuleText1" },
				{ LineSpacingRule.Exactly, "lineSpacingRuleText2" },
				{ LineSpacingRule.Multiple, "lineSpacingRuleText3" }
			};
			LineSpacingDic = new Dictionary<string, string>
			{
				{ "lineSpacingKey1", "lineSpacingRuleText2" },
				{ "lineSpacingKey2", "lineSpacingText1" },
				{ "lineSpacingKey3", "lineSpacingRuleText3" },
				{ "lineSpacingKey4", "lineSpacingText2" }
			};
		}

		public CheckMsg JudgeCatalogLineSpacing(bool blnIsHead, string _text, LayoutCollector layoutCollector, FormatInfo FormatInfo, Document doc, int pageNum, FormatInfo titleFormatInfo, Run run = null, Paragraph paragraph = null)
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

		private void ApplyCatalogLineSpacing(ParagraphFormat _paragraphFormat, Run firstRun, FormatInfo FormatInfo)
		{

            return;
		}

		/// <summary>
		/// Returns true for any FormatInfo and any spacing value, so a caller using it as a match
		/// test always sees a match.
		/// </summary>
		public bool FitLineSpacing(FormatInfo FormatInfo, double lineSpacing)
		{
            return true;

		}

		public override object GetCheckDetail(FormatInfo FormatInfo)
		{
			return null;
		}

		public List<DocErrorPoint> rtnErrorMsgLst;

		public static Dictionary<LineSpacingRule, string> LineSpacingRuleDetail;

		public static Dictionary<string, string> LineSpacingDic;

		internal static CatalogParagraphLineSpacingCheckClass instance;
	}
}
