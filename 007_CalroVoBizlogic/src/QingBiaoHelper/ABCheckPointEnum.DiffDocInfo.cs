/*
 * Adds one document check entry, holding the class name, the check value and the node's
 * ';'-separated Word names, to the caller's format info when the node has Word names.
 */
using Newtonsoft.Json.Linq;
using CalroVo.Bizlogic.QingBiaoModel;
using System;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    public partial class ABCheckPointEnum
    {
        /// <summary>
        /// 获取需要检查的文档信息,类似于：uPoint.AdvancedInfoPoint.TempleteFullName.(.dwt|.dot).*(.doc|.docx)
        /// </summary>
        public static void GetDiffDocInfo(string valueStr, string className, QingBiaoModel.Nodes node, ref QingBiaoModel.FormatInfo formatInfo)
        {

            // A null or empty WordName adds nothing.
            if (!string.IsNullOrEmpty(node.WordName))
            {
                PointForDoc tempDoc = new PointForDoc();
                tempDoc.className = className;
                // "a.doc;b.docx" gives two names, and empty segments are kept.
                tempDoc.docNameGroup = node.WordName.Split(new char[] { ';' });
                tempDoc.checkValue = valueStr;
                // checkPointForDocNameLst must already exist.
                formatInfo.checkPointForDocNameLst.Add(tempDoc);
            }

        }
    }
}
