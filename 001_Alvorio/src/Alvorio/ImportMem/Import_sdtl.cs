/*
 * Before the base delayed initialisation of a project, this copies every Lhtxx entry from each Lb
 * 2 Dwgc in gGcList into the project-level xmdw.ListQtxmEx. Each entry is followed by its direct
 * children. Because the copy runs first, the base step finds these entries already there.
 */
using System.Linq;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_sdtl : Import
    {
        private DataCommon data = new DataCommon();

        protected override void InitDelayData(XmData xm)
        {
            CopyLhtxxToXmdw(xm);
            base.InitDelayData(xm);
        }

        private void CopyLhtxxToXmdw(XmData f)
        {
            foreach (Dwgc gc in f.gGcList.FindAll((Dwgc o) => o.Lb == 2))
            {
                foreach (var item in gc.ListQtxmEx.Where(o => o.DataType == EnumDataType.Lhtxx))
                {
                    f.xmdw.ListQtxmEx.Add(item);
                    // Only direct children are appended, each right after its parent; deeper
                    // levels are not walked.
                    foreach (var temp in item.Children)
                    {
                        f.xmdw.ListQtxmEx.Add(temp);
                    }
                }
            }
        }
    }
}
