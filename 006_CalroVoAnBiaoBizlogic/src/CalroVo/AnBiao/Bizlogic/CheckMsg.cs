/*
 * Carries the outcome of one check or optimize run. A constructor chain fans the pass/fail
 * decision out into Result, SuccessFlag, CheckResult and checkResult. Each constructor except the
 * DateTime one reaches the parameterless one, which stamps StartTime. Static factories build
 * results from risk levels or error-point lists. CommitCheckMsg folds child results into a parent
 * by collecting SubMsgs, appending their layout error points and raising bIsErrorFound; it does
 * not change the parent's pass flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Resource;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 检查点一次检查（或优化）的结果：是否通过、提示信息、错误点明细。
    /// </summary>
    public class CheckMsg
    {
        /// <summary>
        /// 结果原因
        /// </summary>
        public enum TheReasonEnum
        {
            正确,
            校验失败,
            格式内置需确认
        }

        #region 属性
        /// <summary>
        /// 检查结果：布尔（是否通过）或结果文本
        /// </summary>
        public dynamic Result { get; set; }
        /// <summary>
        /// Unless set, this holds the first member, 正确. Only Pass and NewInstance assign it
        /// explicitly.
        /// </summary>
        public TheReasonEnum TheReason { get; set; }
        public bool SuccessFlag { get; set; }
        public bool CheckResult { get; set; }
        public bool checkResult { get; set; }
        public bool CheckPassed { get; set; }
        public bool CanOptimize { get; set; }
        public bool Canceled { get; set; }
        public string CheckClass { get; set; }
        public string Code { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorCodeDetail { get; set; }
        public string ErrorMessage { get; set; }
        public List<int> ErrorPointLst { get; set; }
        public string ErrorText { get; set; }
        public string Info { get; set; }
        public string Message { get; set; }
        public string ReferencePoint { get; set; }
        public string ReferencePointOrder { get; set; }
        public object Tag { get; set; }
        public Document TileDoc { get; set; }
        public string TipMsg { get; set; }
        public bool bCheckFlag { get; set; }
        public bool bDocCheckFlag { get; set; }
        public bool bIsErrorFound { get; set; }
        public int checkCount { get; set; }
        public object checkDetail { get; set; }
        public object detail { get; set; }
        public DocMsg docMsg { get; set; }
        public List<DocErrorPoint> errormsgLogList { get; set; }
        /// <summary>
        /// Starts as an empty list, so CommitCheckMsg can AddRange into a freshly built result.
        /// </summary>
        public List<ErrorPoint> m_listErrorPoints { get; set; } = new List<ErrorPoint>();
        public string msg { get; set; }
        public Dictionary<string, int> msgDic { get; set; }
        public double nCheckPointWeight { get; set; }
        public DocErrorPoint[] objArr { get; set; }
        public string result { get; set; }
        public object rtnErrorMsg { get; set; }
        public List<DocErrorPoint> rtnErrorMsgLst { get; set; }
        public string rtnMsg { get; set; }
        public bool rtnResult { get; set; }
        public string strCheckPoint { get; set; }

        /// <summary>
        /// 检查点名称（带状态的结果）
        /// </summary>
        public string CheckName { get; set; }
        /// <summary>
        /// 检查点所属区域
        /// </summary>
        public string CheckPointDomain { get; set; }
        /// <summary>
        /// 检查对象类型（节点类型/表格ID）
        /// </summary>
        public string ObjectType { get; set; }
        /// <summary>
        /// 检查状态
        /// </summary>
        public GlobalContext.CheckState State { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// 结束时间（Finish 时记下）
        /// </summary>
        public DateTime EndTime { get; set; }
        /// <summary>
        /// 标记区域
        /// </summary>
        public List<QBRectRange> SmartRects { get; set; } = new List<QBRectRange>();
        /// <summary>
        /// 提交的子结果
        /// </summary>
        public List<CheckMsg> SubMsgs { get; set; } = new List<CheckMsg>();
        #endregion

        #region 构造
        public CheckMsg()
        {
            // Stamps local time. Every constructor that chains through this() records its creation
            // moment here; Finish later supplies EndTime.
            StartTime = DateTime.Now;
        }

        public CheckMsg(DateTime startTime)
        {
            // This overload skips this(), so Result stays null and all flags stay false. Used as
            // an inner result, it counts as a failure because ToBool(null) is false.
            StartTime = startTime;
        }

        public CheckMsg(bool result)
            : this()
        {
            // The four fields get the same value. CheckPassed, rtnResult and bCheckFlag are not
            // touched by any constructor.
            Result = result;
            SuccessFlag = result;
            CheckResult = result;
            checkResult = result;
        }

        /// <summary>
        /// 只有检查点名称，结果为通过
        /// </summary>
        public CheckMsg(string checkName)
            : this(true)
        {
            // Chains through this(true), so a result made from only a name always passes.
            CheckName = checkName;
        }

        /// <summary>
        /// 以内层检查结果与标签构造；内层为空表示不做处理（通过）
        /// </summary>
        public CheckMsg(CheckMsg inner, string tag)
            : this(inner == null || ToBool((object)inner.Result))
        {
            // The pass value was decided in the initializer. A null inner passes; otherwise
            // inner.Result goes through ToBool, so a Result of "True" passes and "yes" fails.
            Tag = tag;
            if (inner != null)
            {
                msg = inner.msg;
                Message = inner.Message;
                checkDetail = inner.checkDetail;
            }
            else
            {
                // With no inner result, the tag text doubles as the message.
                msg = tag;
            }
        }

        /// <summary>
        /// The same text goes into both msg and Message, and the detail object is stored as given.
        /// </summary>
        public CheckMsg(bool result, string message, object detail)
            : this(result)
        {
            msg = message;
            Message = message;
            this.detail = detail;
        }

        /// <summary>
        /// 结果文本（"True"/"False"）、标签、信息
        /// </summary>
        public CheckMsg(string result, string tag, string message)
            : this(ToBool(result))
        {
            // The result text is parsed by ToBool. For example, "false" fails, and unrecognised
            // text such as "ok" also fails.
            Tag = tag;
            msg = message;
            Message = message;
        }

        /// <summary>
        /// 错误码、标题、错误信息
        /// </summary>
        public CheckMsg(int code, string title, string errorMessage)
            : this(false)
        {
            // Code and ErrorCode both hold the decimal text of code. Unlike most constructors,
            // Message gets the title while msg gets the error text, so the two differ here.
            Code = code.ToString();
            ErrorCode = Code;
            Message = title;
            ErrorMessage = errorMessage;
            msg = errorMessage;
        }

        /// <summary>
        /// 内层结果（为空表示不做判断，通过）、错误点与标签
        /// </summary>
        public CheckMsg(CheckMsg inner, List<DocErrorPoint> errorPoints, string tag)
            : this(inner, tag)
        {
            // Replaces the checkDetail copied from inner, even when errorPoints is null.
            checkDetail = errorPoints;
            rtnErrorMsgLst = errorPoints;
        }

        /// <summary>
        /// 检查名称、任务、错误数、信息与错误点：有错误即不通过
        /// </summary>
        public CheckMsg(string checkName, string taskName, int errorCount, string message, List<DocErrorPoint> errorPoints)
            : this(errorCount == 0)
        {
            // Pass depends only on errorCount. For example, 3 fails and sets checkCount to 3; the
            // list is not compared with the count.
            CheckName = checkName;
            CheckClass = taskName;
            checkCount = errorCount;
            msg = message;
            Message = message;
            checkDetail = errorPoints;
            rtnErrorMsgLst = errorPoints;
        }

        /// <summary>
        /// 检查名称、任务、结果类型、信息与明细：通过
        /// </summary>
        public CheckMsg(string checkName, string taskName, string resultType, string message, string detail)
            : this(true)
        {
            // Always passes. resultType is only stored in Code and does not affect the outcome.
            CheckName = checkName;
            CheckClass = taskName;
            Code = resultType;
            msg = message;
            Message = message;
            this.detail = detail;
        }

        /// <summary>
        /// 检查点名称、区域、对象类型、状态与明细
        /// </summary>
        public CheckMsg(string checkName, string checkPointDomain, string objectType, GlobalContext.CheckState state, object detail)
            : this(state == GlobalContext.CheckState.ok)
        {
            // Only CheckState.ok yields a pass; every other state fails while still being recorded
            // in State.
            CheckName = checkName;
            CheckPointDomain = checkPointDomain;
            ObjectType = objectType;
            State = state;
            this.detail = detail;
        }
        #endregion

        #region 静态
        /// <summary>
        /// 通过的结果
        /// </summary>
        public static CheckMsg Pass
        {
            // Builds a new instance on each read, so callers can change the returned object
            // without affecting later reads.
            get { return new CheckMsg(true) { TheReason = TheReasonEnum.正确 }; }
        }

        /// <summary>
        /// 以风险结果与信息创建结果
        /// </summary>
        public static CheckMsg NewInstance(bool result, CheckRiskResult risk, string message, List<DocErrorPoint> errorPoints = null)
        {
            // result and risk are independent. risk only sets Code ("PASS" or "ALERT") and
            // TheReason, so ALERT gives 格式内置需确认 even when result is true.
            return new CheckMsg(result)
            {
                Code = risk.ToString(),
                msg = message,
                Message = message,
                TheReason = risk == CheckRiskResult.PASS ? TheReasonEnum.正确 : TheReasonEnum.格式内置需确认,
                checkDetail = errorPoints,
                rtnErrorMsgLst = errorPoints
            };
        }

        /// <summary>
        /// 以错误点列表创建结果：没有错误点即通过
        /// </summary>
        public static CheckMsg createCheckMsg(List<DocErrorPoint> errorPoints, Dictionary<string, int> msgDic, string message)
        {
            // A null list or an empty list passes. checkDetail is then null, but rtnErrorMsgLst
            // still holds the given list, and objArr is a separate array snapshot when the list is
            // not null.
            bool pass = errorPoints == null || errorPoints.Count == 0;
            return new CheckMsg(pass)
            {
                msg = message,
                Message = message,
                msgDic = msgDic,
                checkDetail = pass ? null : errorPoints,
                rtnErrorMsgLst = errorPoints,
                objArr = errorPoints == null ? null : errorPoints.ToArray()
            };
        }
        #endregion

        #region 方法
        /// <summary>
        /// 结束检查，记下结束时间
        /// </summary>
        public void Finish()
        {
            // Only EndTime is set. Elapsed time is EndTime minus StartTime, both in local time.
            EndTime = DateTime.Now;
        }

        /// <summary>
        /// 提交子结果：合并错误点，有子结果不通过则本结果不通过
        /// </summary>
        public void CommitCheckMsg(CheckMsg sub)
        {
            // A null child is ignored and is not recorded in SubMsgs.
            if (sub == null)
            {
                return;
            }
            // Passing children are recorded too, so SubMsgs lists every non-null commit in call
            // order.
            SubMsgs.Add(sub);
            if (sub.m_listErrorPoints != null && sub.m_listErrorPoints.Count > 0)
            {
                // Points are appended in commit order without removing duplicates. Result and
                // SuccessFlag stay as they were; only bIsErrorFound records the failure.
                m_listErrorPoints.AddRange(sub.m_listErrorPoints);
                bIsErrorFound = true;
            }
            // This carries the flag up even when the child has no points of its own, so a
            // grandchild's error reaches the top through nested commits.
            if (sub.bIsErrorFound)
            {
                bIsErrorFound = true;
            }
        }

        /// <summary>
        /// 加入一个标记区域
        /// </summary>
        public void AddSmartRectByRect(QBRectRange rect)
        {
            // A null rect is skipped, so SmartRects never gains null entries through this method.
            if (rect != null)
            {
                SmartRects.Add(rect);
            }
        }

        /// <summary>
        /// Converts a result value to bool. null gives false, a real bool is returned as is, and
        /// anything else goes through bool.TryParse on its text, which ignores case. For example,
        /// "TRUE" gives true, while "1" or "yes" give false.
        /// </summary>
        private static bool ToBool(object value)
        {
            if (value == null)
            {
                return false;
            }
            if (value is bool b)
            {
                return b;
            }
            bool parsed;
            return bool.TryParse(value.ToString(), out parsed) && parsed;
        }
        #endregion
    }
}
