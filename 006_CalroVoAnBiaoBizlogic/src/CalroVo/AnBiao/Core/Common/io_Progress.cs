/*
 * Keeps a running total of completed steps for each progress id.
 */
using System;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Core.Common
{
    /// <summary>
    /// 检查进度：按进度编号累计完成的步数
    /// </summary>
    public static class io_Progress
    {
        /// <summary>
        /// Maps a progress id to the total steps done so far.
        /// </summary>
        private static readonly Dictionary<int, int> Steps = new Dictionary<int, int>();

        /// <summary>
        /// 记下完成的步数
        /// </summary>
        public static void DoneAStep(int progressId, int steps)
        {
            // Calls from several threads are serialized by locking on the dictionary itself. An
            // unseen id starts from 0, so a first DoneAStep(7, 3) stores 3, and a negative steps
            // value lowers the total.
            lock (Steps)
            {
                int count;
                Steps.TryGetValue(progressId, out count);
                Steps[progressId] = count + steps;
            }
        }
    }
}
