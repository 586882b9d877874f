/*
 * Declares a paragraph-level check, registered through the CheckMethod attribute and derived from
 * CheckBase, for numbered title order numbers. Check, GetCheckDetail and GetCheckTip return null.
 * Every order-number method returns true for any paragraph, outline level or index. No member
 * reads or writes the fields, so the public lists stay empty and the methods can be called in any
 * order.
 */
using System.Collections.Generic;
using System.Text;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using CalroVo.AnBiao.Bizlogic.Util;
using Aspose.Words.Tables;
using Aspose.Words.Layout;
using CalroVo.Bizlogic.QingBiaoEntity;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleOrderNumberOneCheckClass : CheckBase
    {
        /// <summary>
        /// Error points for callers to read; it starts empty and nothing in this class adds to it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        public List<ErrOrderNumResult> ErrOrderNumResultLst = new List<ErrOrderNumResult>();
        public Encoding encode;
        public string OrderNumSpitStr;
        /// <summary>
        /// Private and never assigned here, so it holds null for the life of the instance.
        /// </summary>
        private OrderNumCheckCommon comoOrderNum;
        /// <summary>
        /// Returns null, so a run of this check yields no CheckMsg for the paragraph.
        /// </summary>
        public override CheckMsg Check(string savepath, Document doc, object para, FormatInfo format, LayoutCollector layoutCollector, int typeIndex)
        {
            return null;
        }

        /// <summary>
        /// The three GetNewXX methods take the same paragraph, id, format, layout and index inputs,
        /// and each returns true.
        /// </summary>
        public bool GetNew01TypeOrderNumText(Paragraph paraRef, string IdStr,
            FormatInfo format, LayoutCollector layoutCollector
            , Document doc, int indextmp)
        {
            return true;
        }

        public bool GetNew02TypeOrderNumText(Paragraph paraRef, string IdStr,
           FormatInfo format, LayoutCollector layoutCollector, Document doc, int indextmp)
        {
            return true;
        }

        public bool GetNew03TypeOrderNumText(Paragraph paraRef, string IdStr,
            FormatInfo format, LayoutCollector layoutCollector
            , Document doc, int indextmp)
        {
            return true;
        }

        /// <summary>
        /// Returns true for any title text, order part and outline level, so a caller that branches
        /// on it always takes the accepted path.
        /// </summary>
        public bool CheckOederNumIsOk(string titleText, string oderPart,  Aspose.Words.OutlineLevel outlinelevel,
            string idstraa, Paragraph orgpara, LayoutCollector layoutCollector,
            FormatInfo format, Document doc, int indextmp)
        {
            return true;
        }


        public override object GetCheckDetail(FormatInfo format)
        {
            return null;
        }

        /// <summary>
        /// Not an override, unlike GetCheckDetail; it returns null, so callers must handle a
        /// missing tip.
        /// </summary>
        public string GetCheckTip(FormatInfo format)
        {
            return null;
        }
    }
}
