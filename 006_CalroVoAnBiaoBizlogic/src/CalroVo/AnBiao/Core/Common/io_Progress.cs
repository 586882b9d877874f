using System;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Core.Common
{
    /// <summary>
    /// 检查进度：按进度编号累计完成的步数
    /// </summary>
    public static class io_Progress
    {
        private static readonly Dictionary<int, int> Steps = new Dictionary<int, int>();

        /// <summary>
        /// 完成一步时通知（进度编号，累计步数）
        /// </summary>
        public static event Action<int, int> StepDone;

        /// <summary>
        /// 进度编号下已完成的步数
        /// </summary>
        public static int GetSteps(int progressId)
        {
            lock (Steps)
            {
                int count;
                return Steps.TryGetValue(progressId, out count) ? count : 0;
            }
        }

        /// <summary>
        /// 记下完成的步数
        /// </summary>
        public static void DoneAStep(int progressId, int steps)
        {
            int count;
            lock (Steps)
            {
                Steps.TryGetValue(progressId, out count);
                count += steps;
                Steps[progressId] = count;
            }
            StepDone?.Invoke(progressId, count);
        }
    }
}
