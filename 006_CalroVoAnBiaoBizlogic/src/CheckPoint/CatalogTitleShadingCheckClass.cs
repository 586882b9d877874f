/*
 * Check class for catalog and chapter-heading shading, tagged by CheckMethod with the node types
 * Paragraph, StructuredDocumentTag and Doc. Each of its four methods, JudgeCatalogShading and the
 * three CheckBase overrides, returns null without reading any argument.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Utils;
using System.Collections.Generic;
using static CalroVo.AnBiao.Core.Model.GlobalContext;
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
/// <summary>
/// 目录及章头格式(底纹)的检测
/// </summary>
[CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", CheckType.NONE, false)]
public class CatalogTitleShadingCheckClass : CheckBase
{
	/// <summary>
	/// Declared without an initializer, so this public list is null until some caller assigns it.
	/// </summary>
	public List<DocErrorPoint> rtnErrorMsgLst;

	/// <summary>
	/// 判断目录及章头格式(底纹)的检测
	/// </summary>
	public CheckMsg JudgeCatalogShading(bool match, string typeName, LayoutCollector layLayoutCollector, Document doc, int tempID, FormatInfo format_Info, Run itemRun = null, Paragraph itemPra = null)
	{
		// The result is null for any combination of inputs, including when the optional itemRun
		// and itemPra keep their null defaults.
		return null;
	}

	public override CheckMsg Check(string typeName, Document doc, object node, FormatInfo format_Info, LayoutCollector layLayoutCollector, int tempID)
	{
		return null;
	}

	public override CheckMsg Optimize(Document doc, object node, FormatInfo format_Info, LayoutCollector layLayoutCollector, int tempID)
	{
		return null;
	}

	public override object GetCheckDetail(FormatInfo format_Info)
	{
		return null;
	}
}
}
