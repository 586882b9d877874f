/*
 * Returns the given format string unchanged, with no parsing or checks.
 */
using System;

namespace CalroVo.AnBiao.Bizlogic.FormatInfoBiz
{
    public class FormatUtil
    {
        public string FormatInfoMethod(String format)
        {
            return format;
        }
    }
}
