/*
 * Evaluates a formula by rewriting each caret in it, handing the result to a ScriptCalc instance
 * and returning that instance's decimal value. The variable handler registered in the constructor
 * leaves both ref values unchanged.
 */
using System;

namespace DataBaseInterFace
{
    public class BiaoJiaCalc
    {
        #region 公式计算
        protected ScriptCalc awk = new ScriptCalc();
        public BiaoJiaCalc()
        {
            //初始化脚本计算变量处理事件
            awk.Variable += new ScriptCalc.VariableEventHandler(awk_Variable);
        }

        public void awk_Variable(ref string Variable, ref decimal Value, ref decimal Accept)
        {
        }
        /// <summary>
        /// 公式的值
        /// </summary>
        public virtual decimal GetValue(string Formula)
        {
            string v = Formula;
            v = v.Replace("^", "^定定定");
            awk.L = v;
            return awk.Val;
        }
        #endregion

    }
}
