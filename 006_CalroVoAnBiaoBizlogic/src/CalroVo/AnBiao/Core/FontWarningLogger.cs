/*
 * Serves as an Aspose.Words warning callback and exposes a string list for warning messages.
 */
namespace CalroVo.AnBiao.Core
{
    #region Using Directives
    using Aspose.Words;
    using Aspose.Words.Tables;
    using System.Collections.Generic;
    #endregion

    public class FontWarningLogger : IWarningCallback
    {
        /// <summary>
        /// The property has no setter, so callers can change the list's contents but cannot replace
        /// the list.
        /// </summary>
        public List<string> Warnings { get; } = new List<string>();
        public void Warning(WarningInfo a)
        {
        }
    }
}
