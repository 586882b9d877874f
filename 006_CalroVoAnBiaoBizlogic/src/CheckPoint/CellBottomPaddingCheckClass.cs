/*
 * Cell bottom padding check for tables, tagged by CheckMethod with Table as its node type. Check,
 * Optimize and GetCheckDetail each override CheckBase and return null whatever document, node or
 * FormatInfo is passed.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Utils;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
/// <summary>
/// 页面格式-单元格下边距
/// </summary>
[CheckMethod("Table", "Table", "", CheckType.NONE, false)]
public class CellBottomPaddingCheckClass : CheckBase
{
	/// <summary>
	/// Public list with no initializer, so it stays null until assigned from outside.
	/// </summary>
	public List<DocErrorPoint> rtnErrorMsgLst;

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
