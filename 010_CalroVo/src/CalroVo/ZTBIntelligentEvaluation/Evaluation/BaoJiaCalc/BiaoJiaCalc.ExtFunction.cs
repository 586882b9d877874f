/*
 * Hands an extension-function call, by name and argument list, to ExecDQAnHuiFunction and reports
 * whether it was handled.
 */
using System.Collections;

namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.BaoJiaCalc
{
    public partial class BiaoJiaCalc
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual bool CallExtFunction(string fname, ArrayList parlist,ref decimal dValue)
        {
            if (ExecDQAnHuiFunction(fname, parlist, ref dValue))
            {
                    return true;
            }
                return false;
        }
    }
}
