using System;
using System.Collections;
using System.Data;
using System.Xml;
using DataBaseInterFace;

namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.BaoJiaCalc
{
    /// <summary>
    /// 投标报价 的函数类：公式计算的字段、脚本计算和计算过程记录
    /// </summary>
    public partial class BiaoJiaCalc
    {
        #region 字段
        /// <summary>
        /// 地区信息
        /// </summary>
        protected string m_DQInfo;
        /// <summary>
        /// 差额率：(投标价 - 基准值) / 基准值
        /// </summary>
        protected decimal m_ChaElv;
        /// <summary>
        /// 差额：投标价 - 基准值
        /// </summary>
        protected decimal m_NumChaElv;
        /// <summary>
        /// 基准值
        /// </summary>
        protected decimal m_dJiZhunZhi;
        /// <summary>
        /// 投标报价
        /// </summary>
        protected decimal m_dTouBiaoPrice;
        /// <summary>
        /// 招标控制价
        /// </summary>
        protected decimal m_dZhaoBiaoKzj;
        /// <summary>
        /// 报价总分
        /// </summary>
        protected decimal m_dTotalMark;
        /// <summary>
        /// 实得分
        /// </summary>
        protected decimal m_RealMark;
        /// <summary>
        /// 投标单位列表（含报价列）
        /// </summary>
        protected DataView m_dvDanWeiList;
        /// <summary>
        /// 脚本计算（四则运算），公式中的函数经 awk_Variable 计算
        /// </summary>
        protected ScriptCalc awk = new ScriptCalc();
        /// <summary>
        /// 计算过程：每一步函数计算一个节点
        /// </summary>
        protected XmlDocument m_SepFunXml = new XmlDocument();
        #endregion

        public BiaoJiaCalc(string DQInfo)
        {
            m_DQInfo = DQInfo;
            m_SepFunXml.AppendChild(m_SepFunXml.CreateElement("SepFunList"));
            //初始化脚本计算变量处理事件
            AddVariableHandler(awk, new ScriptCalc.VariableEventHandler(awk_Variable));
        }

        /// <summary>
        /// 脚本计算遇到的函数（函数名加参数）交给 EvaluateUserDefinedFunction 计算，算出时 Accept 为 1
        /// </summary>
        public void awk_Variable(ref string Variable, ref decimal Value, ref decimal Accept)
        {
            if (EvaluateUserDefinedFunction(ref Variable, ref Value))
                Accept = 1;
        }

        /// <summary>
        /// 差额率：(投标价 - 基准值) / 基准值
        /// </summary>
        public static decimal ExecChaElv(decimal JiZhunZhi, decimal Price)
        {
            return (Price - JiZhunZhi) / JiZhunZhi;
        }

        /// <summary>
        /// 记录一步计算过程
        /// </summary>
        /// <param name="sFunName">函数或表达式</param>
        /// <param name="sExpr">计算式</param>
        /// <param name="sValue">结果</param>
        /// <param name="sRemark">说明</param>
        protected void AddSepFun(string sFunName, string sExpr, string sValue, string sRemark)
        {
            XmlElement node = m_SepFunXml.CreateElement("SepFun");
            node.SetAttribute("Name", sFunName);
            node.SetAttribute("Expr", sExpr);
            node.SetAttribute("Value", sValue);
            node.SetAttribute("Remark", sRemark);
            m_SepFunXml.DocumentElement.AppendChild(node);
        }

        /// <summary>
        /// 记录一步函数计算过程，参数逐个记为子节点
        /// </summary>
        protected void AddSepFun(string sFunName, ArrayList parlist, string sExpr, decimal dValue, string sRemark)
        {
            AddSepFun(sFunName, sExpr, dValue.ToString(), sRemark);
            foreach (object par in parlist)
            {
                XmlElement parNode = m_SepFunXml.CreateElement("Par");
                parNode.SetAttribute("Value", Convert.ToString(par));
                m_SepFunXml.DocumentElement.LastChild.AppendChild(parNode);
            }
        }
    }
}
