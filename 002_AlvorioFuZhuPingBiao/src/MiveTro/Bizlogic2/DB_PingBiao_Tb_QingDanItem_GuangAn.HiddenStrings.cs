// Stand-in for the obfuscator's half of this partial class, which is not in this source: its per-string
// methods return the hidden SQL pieces, key names and project type code, so every call throws.
using System;

namespace Alvorio.FuZhu.PingBiao.MiveTro.Bizlogic2
{
    /// <summary>
    /// 广安清单比较的隐藏字符串（混淆器的取字符串方法，不在本源码中）：每次取值都抛出 NotSupportedException
    /// </summary>
    public partial class DB_PingBiao_Tb_QingDanItem_GuangAn
    {
        /// <summary>
        /// Every getter in this part takes no arguments and never returns a value. Each one throws
        /// NotSupportedException, so a caller asking for this key stops at the call unless it
        /// catches the exception.
        /// </summary>
        private string GetSetBphBJCompareRatio_Key1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetSetBphBJCompareRatio_Key1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// Throws NotSupportedException on each call. The message names this class and method, so a
        /// logged failure points back to this exact request.
        /// </summary>
        private string GetQingDanCompareByBD_Access2007Only1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetQingDanCompareByBD_Access2007Only1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// A separate method from GetQingDanCompareByBD_Access2007Only1, so a caller needing both
        /// fails at whichever it calls first.
        /// </summary>
        private string GetQingDanCompareByBD_Access2007Only1_1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetQingDanCompareByBD_Access2007Only1_1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// Throws NotSupportedException with its own method name in the message, the same way as
        /// the Access2007 getters above.
        /// </summary>
        private string GetQingDanCompareByBD_SqliteOnly1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetQingDanCompareByBD_SqliteOnly1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// Also throws, independently of GetQingDanCompareByBD_SqliteOnly1.
        /// </summary>
        private string GetQingDanCompareByBD_SqliteOnly1_1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetQingDanCompareByBD_SqliteOnly1_1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// Throws NotSupportedException on each call, so no code path that needs this value can
        /// complete.
        /// </summary>
        private string GetQingDanCompareByBD_QiaoLiangYang1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetQingDanCompareByBD_QiaoLiangYang1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// Starts the GetBphFenBuCalcuate getters. Like the GetQingDanCompareByBD ones, each throws
        /// NotSupportedException instead of returning text.
        /// </summary>
        private string GetBphFenBuCalcuate_Access2007Only1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetBphFenBuCalcuate_Access2007Only1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// Throws independently of GetBphFenBuCalcuate_Access2007Only1; neither call yields a
        /// string.
        /// </summary>
        private string GetBphFenBuCalcuate_Access2007Only1_1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetBphFenBuCalcuate_Access2007Only1_1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// Throws NotSupportedException; the exception message carries this method's name.
        /// </summary>
        private string GetBphFenBuCalcuate_SqliteOnly1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetBphFenBuCalcuate_SqliteOnly1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// Also throws, separately from GetBphFenBuCalcuate_SqliteOnly1.
        /// </summary>
        private string GetBphFenBuCalcuate_SqliteOnly1_1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetBphFenBuCalcuate_SqliteOnly1_1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// The caller gets an exception here, not a null or empty string. A check for an empty
        /// value after this call is never reached.
        /// </summary>
        private string GetBphFenBuCalcuate_ProjectType1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetBphFenBuCalcuate_ProjectType1): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// This getter also throws NotSupportedException, so all twelve methods in this part end in
        /// the same exception.
        /// </summary>
        private string GetBphFenBuCalcuate_QiaoLiangYang1()
        {
            throw new NotSupportedException("hidden string (DB_PingBiao_Tb_QingDanItem_GuangAn.GetBphFenBuCalcuate_QiaoLiangYang1): the obfuscator's string table is not in this source");
        }
    }
}
