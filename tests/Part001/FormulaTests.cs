/*
 * Checks ScriptCalc's arithmetic: operator precedence, left-to-right order at equal precedence,
 * parentheses and signed decimals. It also checks that names and function-like terms are resolved
 * through the Variable event, and that BiaoJiaCalc evaluates a formula.
 */
using System;
using DataBaseInterFace;
using Xunit;

namespace Tests.Part001
{
    public class FormulaTests
    {
        [Theory]
        [InlineData("1+2*3", "7")]
        [InlineData("1-2*3+4", "-1")]
        [InlineData("8/2*2", "8")]
        [InlineData("(1+2)*3", "9")]
        [InlineData("-2.5*2", "-5.0")]
        public void CalcStr_KeepsPrecedenceAndOrder(string expression, string expected)
        {
            Assert.Equal(decimal.Parse(expected), ScriptCalc.CalcStr(expression));
        }

        [Fact]
        public void FunctionTermsComeFromTheVariableEvent()
        {
            var calc = new ScriptCalc();
            // The handler sets accept to 1 only for names it knows; G(1) stays unaccepted, and
            // reading Val then throws.
            calc.Variable += (ref string name, ref decimal value, ref decimal accept) =>
            {
                if (name == "F(2)") { value = 10; accept = 1; }
                if (name == "a") { value = 2; accept = 1; }
            };
            calc.L = "F(2)*3+1";
            Assert.Equal(31m, calc.Val);
            calc.L = "a*3+1";
            Assert.Equal(7m, calc.Val);

            calc.L = "G(1)+1";
            Assert.Throws<Exception>(() => calc.Val);
        }

        [Fact]
        public void BiaoJiaCalc_EvaluatesFormula()
        {
            Assert.Equal(14m, new BiaoJiaCalc().GetValue("2+3*4"));
        }
    }
}
