using Aspose.Words;
using Aspose.Words.Fields;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic
{
    public class PageFieldVisitor : DocumentVisitor
    {
        /// <summary>
        /// The results of the page number fields found by the visitor.
        /// </summary>
        public List<string> PageNumbers { get; private set; }

        public PageFieldVisitor()
        {
            this.PageNumbers = new List<string>();
        }

        /// <summary>
        /// Called when FieldStart node is encountered in the document.
        /// </summary>   
        /// <param name="fieldStart">The FieldStart node.</param>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            // Only PAGE fields are collected; NUMPAGES and SECTIONPAGES fields have other field
            // types and are skipped.
            if (fieldStart.FieldType == Aspose.Words.Fields.FieldType.FieldPage)
            {
                Aspose.Words.Fields.Field field = fieldStart.GetField();
                // Result is the text last stored in the field, so it may be stale unless fields
                // were updated before the walk.
                PageNumbers.Add(field.Result);
            }

            // Continue is returned for every node so that nested fields are still visited.
            return VisitorAction.Continue;
        }
    }
}
