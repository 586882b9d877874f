/*
 * Collects the error points found during a check in a per-thread list and turns them into a
 * CheckMsg. Add appends a point unless an equal one is already pending. GetCheckMsg merges an
 * optional caller list with the pending points and then clears the pending list. Each call
 * therefore consumes what was added since the last call on the same thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalroVo.AnBiao.Bizlogic;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao
{
    /// <summary>
    /// 检查中记下的错误点与由其生成的检查结果。MessageUtil 记下的错误点先存在当前线程的待提交列表中，
    /// GetCheckMsg 时一并取出。
    /// </summary>
    public static class ErrorMsg
    {
        /// <summary>
        /// A ThreadStatic field is not initialised inline on other threads, so Pending creates the
        /// list lazily. Points added on one thread are not seen by GetCheckMsg on another.
        /// </summary>
        [ThreadStatic]
        private static List<DocErrorPoint> pending;

        /// <summary>
        /// 当前线程待提交的错误点
        /// </summary>
        public static List<DocErrorPoint> Pending
        {
            get { return pending ?? (pending = new List<DocErrorPoint>()); }
        }

        /// <summary>
        /// 记下一个错误点（同一位置同一信息只记一次）
        /// </summary>
        public static void Add(DocErrorPoint point)
        {
            if (point == null)
            {
                return;
            }
            // Points are compared by paragraph, run, title and message using ==. A second point
            // that differs only in font or line is dropped.
            bool exists = Pending.Any(p => p.Paragraph == point.Paragraph && p.SourceRun == point.SourceRun
                && p.ErrorTitle == point.ErrorTitle && p.ErrorMessage == point.ErrorMessage);
            if (!exists)
            {
                Pending.Add(point);
            }
        }

        /// <summary>
        /// 清空待提交的错误点
        /// </summary>
        public static void Clear()
        {
            Pending.Clear();
        }

        /// <summary>
        /// 以待提交的错误点生成检查结果
        /// </summary>
        public static CheckMsg GetCheckMsg()
        {
            return GetCheckMsg(null);
        }

        /// <summary>
        /// 以给出的与待提交的错误点生成检查结果：没有错误点即通过；待提交列表随之清空
        /// </summary>
        public static CheckMsg GetCheckMsg(List<DocErrorPoint> errorPoints)
        {
            List<DocErrorPoint> all = new List<DocErrorPoint>();
            if (errorPoints != null)
            {
                all.AddRange(errorPoints);
            }
            // Pending points already contained in the caller's list are not added twice. Example:
            // two given points plus three pending points, one of them also given, yield four
            // points and the message "共找到4个错误".
            all.AddRange(Pending.Where(p => !all.Contains(p)));
            Clear();
            bool pass = all.Count == 0;
            return new CheckMsg(pass)
            {
                TheReason = pass ? CheckMsg.TheReasonEnum.正确 : CheckMsg.TheReasonEnum.格式内置需确认,
                msg = pass ? "检查通过" : string.Format("共找到{0}个错误", all.Count),
                checkDetail = pass ? null : all,
                rtnErrorMsgLst = all,
                objArr = all.ToArray()
            };
        }
    }
}
