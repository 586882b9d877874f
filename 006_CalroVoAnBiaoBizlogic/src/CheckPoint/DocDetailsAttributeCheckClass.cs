/*
 * Declares a document attribute detail check point with its check type set to NONE. It holds a
 * fixed table of attribute flag keys and their labels, and a public error list. Check, Optimize
 * and GetCheckDetail each return null for any arguments. They do not read the table or touch the
 * list.
 */
using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Utils;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{  
    /// <summary>
    /// 文档属性详细检查
    /// </summary>
    [CheckMethod(
      CheckType = GlobalContext.CheckType.NONE
      )]
    public class DocDetailsAttributeCheckClass : CheckBase
    {
        /// <summary>
        /// The map is built once, when the type initializes, from nine distinct flag keys. A
        /// collection initializer calls Add, so a repeated key would throw at that point. The
        /// labels are not unique: orgDocAttrOrgSubject and orgDocAttrOrgParentSubject share one,
        /// and so do the two Addr keys. A reverse lookup from label to key would therefore find
        /// more than one match.
        /// </summary>
        private static readonly Dictionary<string, string> _FlagAndName = new Dictionary<string, string>
        {
            { "orgDocAttrOrgSubject", "作者单位英文:" },
            { "orgDocAttrOrgAddr", "作者单位英文地址:" },
            { "orgDocAttrOrgParentSubject", "作者单位英文:" },
            { "orgDocAttrOrgParentAddr", "作者单位英文地址:" },
            { "orgDocAttrFund", "项目英文:" },
            { "orgDocAttrCategory", "基金项目类型:" },
            { "orgDocAttrSampleName", "样品名称英文:" },
            { "orgDocAttrInformant", "检举人电话:" },
            { "orgDocAttrSubject", "作者单位:" }
        };

        /// <summary>
        /// Public list of DocErrorPoint entries. It stays null unless code outside this class
        /// assigns it, because no member here creates it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;

        public override CheckMsg Check(string orgDocPath, Document srcDoc, Object inputObj, FormatInfo formatObj, LayoutCollector layout, int pageStart)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, Object inputObj, FormatInfo formatObj, LayoutCollector layout, int pageStart)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo formatObj)
        {
            return null;
        }
    }

}
