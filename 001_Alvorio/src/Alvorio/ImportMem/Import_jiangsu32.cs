/*
 * After the base delayed initialization, this copies each child's "jkfsbh" value onto its parent
 * ZjxmjdkzffjMx row in ListQtxmEx, using keys made from the child's position.
 */
using System.Data;
using System.Linq;

using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data.Odbc;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_jiangsu32 : Import
    {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc Gc)
        {
            base.InitDelayData(Gc);
            InitDelayDataRemote_jiangsu32(Gc);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitDelayDataRemote_jiangsu32(Dwgc Gc)
        {
            foreach (QingBiaoData row in Gc.ListQtxmEx.Where(o => o.DataType == EnumDataType.ZjxmjdkzffjMx))
            {
                for (int i = 0; i < row.Children.Count; i++)
                {
                    QingBiaoData row2 = row.Children[i];
                    // Keys follow the child index, so three children give zj0, zj1 and zj2.
                    // Because Add is used, those keys must not already exist on the parent.
                    row.DicData.Add("zj" + i, row2.DicData["jkfsbh"]);
                }
            }
        }
    }
}
