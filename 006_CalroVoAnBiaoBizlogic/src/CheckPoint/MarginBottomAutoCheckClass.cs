    /*
     * Registers a section-level check through the CheckMethod attribute; its Check, Optimize and
     * GetCheckDetail overrides ignore their arguments and return null, producing no message,
     * change or detail.
     */
    using Aspose.Words;
    using Aspose.Words.Layout;
    using Aspose.Words.Tables;
    using CalroVo.AnBiao.Bizlogic.CheckPoint;
    using CalroVo.AnBiao.Core.Model;

    namespace CalroVo.AnBiao.Bizlogic.CheckPoint
    {
        [CheckMethod("Section", "Section", "", CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE, false)]
        public class MarginBottomAutoCheckClass : CheckBase
        {
            /// <summary>
            /// Returns null for every paragraph key, document and rule, so this check reports
            /// nothing.
            /// </summary>
            public override CheckMsg Check(string paraKey, Document doc, object val, FormatInfo rule, LayoutCollector layoutCollector, int methodIndex = 0)
            {
                return null;
            }

            public override CheckMsg Optimize(Document doc, object val, FormatInfo rule, LayoutCollector layoutCollector, int methodIndex = 0)
            {
                return null;
            }

            public override object GetCheckDetail(FormatInfo info)
            {
                return null;
            }
        }
    }
