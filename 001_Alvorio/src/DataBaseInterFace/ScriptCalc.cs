/*
 * Evaluates arithmetic with + - * / and parentheses over decimals in two passes. CalcStr first
 * rewrites the infix text as a '|'-joined postfix list using an operator stack, then runs that
 * list on a value stack. Any token that is neither a number nor an operator, such as a name or a
 * call with its argument list, is kept whole. At evaluation that token is handed to the
 * VariableEventHandler, which must supply its value. The instance members wrap this: L holds the
 * expression, and each read of Val evaluates it with the Variable event.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
//编译成DLL时需要引用System.Windows.Forms.dll文件


namespace DataBaseInterFace
{
    /// <summary>
    /// 四则运算类
    /// </summary>
    public class ScriptCalc
    {
        /// <summary>
        /// 变量事件
        /// </summary>
        /// <param name="Variable">输入变量的名称</param>
        /// <param name="Accept">Value的有效性</param>
        public delegate void VariableEventHandler(ref string Variable, ref decimal Value, ref decimal Accept);
        /// <summary>
        /// 变量事件
        /// </summary>
        /// <param name="Variable">输入变量的名称</param>
        /// <param name="Accept">Value的有效性</param>
        public event VariableEventHandler Variable;

        /// <summary>
        /// 四则运算表达式,使用的变量需要通过Variable传入值
        /// </summary>
        private string _L;
        /// <summary>
        /// 四则运算表达式,使用的变量需要通过Variable传入值
        /// </summary>
        public string L {
            set { _L = value; }
            get { return _L; }
        }

        /// <summary>
        /// 计算结果
        /// </summary>
        public decimal Val {
            get {
                // Nothing is cached, so each read re-parses L; with no handler attached, any name
                // in L throws.
                return CalcStr(_L, Variable);
            }
        }

        #region 静态函数
        /// <summary>
        /// 计算四则运算
        /// </summary>
        /// <param name="Expression">四则运算表达式</param>
        public static decimal CalcStr(string Expression)
        {
            return CalcStr(Expression, null);
        }
        /// <summary>
        /// 计算四则运算
        /// </summary>
        /// <param name="Expression">四则运算表达式</param>
        /// <param name="outfun">变量传递方法事件</param>
        public static decimal CalcStr(string Expression, VariableEventHandler outfun)
        {
            Stack<string> ss = new Stack<string>();
            string outS = "";
            int i = 0;
            while (i < Expression.Length)//中缀转后缀
            {
                if (Expression[i] == ' ') { i++; continue; }
                else if (Expression[i].ToString() == "(") { ss.Push("("); i++; continue; }
                else if (char.IsNumber(Expression[i]) || (i == 0 && Expression[i] == '-') || (i > 0 && Expression[i] == '-' && Expression[i - 1] == '('))
                {
                    outS += GetNumbers(Expression, ref i) + "|";

                }
                else if (Expression[i].ToString() == ")")
                {
                    string tmp = "";
                    // Pops operators to the output up to the matching '('; a ')' with no '(' on
                    // the stack makes Pop throw.
                    while ((tmp = ss.Pop()) != "(")
                        outS += tmp + "|";
                    i++;
                }
                else if (IsRelatOpt(Expression[i]))
                {
                    string p2 = Expression[i].ToString();
                    while (ss.Count > 0)
                    {
                        string p1 = ss.Peek();
                        // Operators of equal or higher rank leave the stack first, giving
                        // left-to-right order: "8-3-2" becomes 8|3|-|2|-| = 3, while "2+3*4" keeps
                        // + below * and becomes 2|3|4|*|+| = 14.
                        if (p1 != "(" && !IsSuper(p2, p1))
                            outS += ss.Pop() + "|";
                        else
                            break;
                    }
                    ss.Push(p2);
                    i++;
                }
                else if (!char.IsNumber(Expression[i]))
                {
                    string text = new Regex(@"\(*[{#a-z|A-Z]\w*[}]*\(*\)*").Match(Expression, i).Value;
                    if (string.IsNullOrEmpty(text)) { text = Expression + ")"; }
                    if (text.Contains("("))
                    {
                        // When the match opens a parenthesis, the token is widened to the matching
                        // ')' by counting depth, so "f(a,b)+1" gives the single token f(a,b).
                        int tmpi = 0;
                        int tmpj = i;
                        for (; tmpj < Expression.Length; tmpj++)
                        {
                            if (Expression[tmpj] == '(')
                                tmpi++;
                            else if (Expression[tmpj] == ')')
                            {
                                tmpi--;
                                if (tmpi == 0)
                                    break;
                            }
                        }
                        text = Expression.Substring(i, tmpj - i + 1);
                        i += text.Length;
                        outS += text + "|";
                    }
                    else
                    {
                        // A ')' picked up after a plain name belongs to an enclosing group: in
                        // "(x)" the match "x)" is cut to x and the ')' is handled on the next
                        // pass.
                        if (text.EndsWith(")"))
                            text = text.Substring(0, text.Length - 1);
                        i += text.Length;
                        outS += text + "|";
                    }
                    continue;
                }
                else
                    throw new Exception("表达式无效");
            }
            while (ss.Count != 0)
                outS += ss.Pop() + "|";
            Stack<decimal> outd = new Stack<decimal>();
            string[] outSS = outS.Split('|');
            for (int j = 0; j < outSS.Length; j++)
            {
                // The list ends with '|', so the last split element is empty and stops the loop.
                if (outSS[j] == "")
                    break;
                // A lone "-" has length 1 and falls through to the operator branch; longer tokens
                // starting with '-' are negative numbers.
                if (char.IsNumber(outSS[j], 0) || (outSS[j].Length > 1 && outSS[j][0] == '-'))
                {
                    outd.Push(Convert.ToDecimal(outSS[j]));
                    continue;
                }
                else if (IsRelatOpt(outSS[j][0]))
                {
                    // The right operand is on top, so it is popped first and Cal gets (left,
                    // right): 8|2|/ gives 8 / 2 = 4.
                    decimal d1 = outd.Pop();
                    decimal d2 = outd.Pop();
                    outd.Push(Cal(d2, d1, outSS[j]));
                    continue;
                }
                else
                {
                    decimal value = 0;
                    decimal accept = 0;
                    // The handler gets the token by ref and reports the value through the other
                    // two refs. Any Accept other than 1 throws with the token in the message,
                    // including when no handler is given.
                    if (outfun != null)
                        outfun.Invoke(ref outSS[j], ref value, ref accept);
                    if (accept != 1)
                        throw new Exception("函数输出的Value值无效" + outSS[j]);
                    outd.Push(value);
                }
            }
            // An empty or all-space expression leaves the stack empty, and Pop throws.
            return outd.Pop();
        }

        /// <summary>
        /// Reads an optional leading '-', then digits, then one '.' and its digits, leaving index
        /// on the first character after the number: from "-12.5)" it returns -12.5 with index on
        /// ')'.
        /// </summary>
        private static string GetNumbers(string expression, ref int index)
        {
            string outn = "";
            bool hasFF = true;
            while (index < expression.Length && (char.IsNumber(expression[index]) || (hasFF && expression[index] == '-')))
            {
                outn += expression[index].ToString();
                index++;
                hasFF = false;
            }

            if (index < expression.Length && expression[index] == '.')
            {
                outn += ".";
                index++;
                while (index < expression.Length && char.IsNumber(expression[index]))
                {
                    outn += expression[index].ToString();
                    index++;
                }

            }
            return outn;
        }

        private static bool IsRelatOpt(char p)
        {
            switch (p)
            {
                case '+':
                case '-':
                case '*':
                case '/':
                    return true;
            }
            return false;
        }
        private static bool IsSuper(string p2, string p1)
        {
            //p2 优先级高于栈顶 p1 时才不出栈：乘除高于加减，同级从左到右
            if ((p2 == "*" || p2 == "/") && (p1 == "+" || p1 == "-"))
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Decimal division by zero throws DivideByZeroException; an operator other than the four
        /// returns d1 unchanged.
        /// </summary>
        private static decimal Cal(decimal d1, decimal d2, string operater)
        {
            if (operater == "*")
            {
                return d1 * d2;
            }
            else if (operater == "/")
            {
                return d1 / d2;
            }
            else if (operater == "+")
            {
                return d1 + d2;
            }
            else if (operater == "-")
            {
                return d1 - d2;
            }
            else
                return d1;
        }
        #endregion
    }
}
