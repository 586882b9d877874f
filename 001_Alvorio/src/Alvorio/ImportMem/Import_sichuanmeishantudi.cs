/*
 * Adds two totals to a unit's DicData and refreshes the project's nd value from them before the
 * shared per-unit step. yqdgf sums jsqddgczhj over level-3 FenBu rows in ListFbfx, and dlkybcbhf
 * sums it over FaBaoRenCl rows in ListQtxmEx, with empty text read as 0.
 */
using System;
using System.Windows.Forms;
using DataBaseInterFace.Model;
namespace Alvorio.ImportMem
{
    public class Import_sichuanmeishantudi : Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            decimal yqdgfSum = 0;
            decimal dlkybcbhfsum = 0;
            foreach (QingBiaoData qb in gc.ListFbfx.FindAll(o => o.DataType == EnumDataType.FenBu))
            {
                // Empty zqdj is set to "0" on every FenBu row, not only on level-3 rows.
                if (qb.DicData["zqdj"] == "")
                {
                    qb.DicData["zqdj"] = "0";
                }
                if (qb.Level == 3)
                {
                    yqdgfSum += Convert.ToDecimal(qb.DicData["jsqddgczhj"] == "" ? "0" : qb.DicData["jsqddgczhj"]);
                }
            }
            foreach (QingBiaoData qb in gc.ListQtxmEx.FindAll(o => o.DataType == EnumDataType.FaBaoRenCl))
            {
                dlkybcbhfsum += Convert.ToDecimal(qb.DicData["jsqddgczhj"] == "" ? "0" : qb.DicData["jsqddgczhj"]);
            }
            // Add needs these keys to be absent on the unit, so this step can run only once per
            // unit.
            gc.DicData.Add("yqdgf", yqdgfSum.ToString());
            gc.DicData.Add("dlkybcbhf", dlkybcbhfsum.ToString());
            decimal intzjssum = Convert.ToDecimal(gc.xmParent.Ztbxx.DicData["jsjsqddtzgzj"] == "" ? "0" : gc.xmParent.Ztbxx.DicData["jsjsqddtzgzj"]);
            // Math.Round here uses banker's rounding, so 2.5 gives 2 and 3.5 gives 4; nd is
            // recomputed from every unit read so far and rounded once.
            decimal ndSum = intzjssum;
            // Only units that already carry yqdgf count, including this one, since its key was
            // just added. E.g. a base of 100 with units giving 10.4 and 5.1 sums to 115.5, which
            // is stored as 116.
            foreach (Dwgc d in gc.xmParent.gGcList)
            {
                if (d.DicData.ContainsKey("yqdgf"))
                {
                    ndSum += Convert.ToDecimal(d.DicData["yqdgf"]) + Convert.ToDecimal(d.DicData["dlkybcbhf"]);
                }
            }
            gc.xmParent.Ztbxx.DicData["nd"] = Math.Round(ndSum,0).ToString();
            base.InitDelayData(gc);
        }
    }
}
