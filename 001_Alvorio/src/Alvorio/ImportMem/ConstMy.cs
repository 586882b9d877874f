/*
 * Groups forty-three string constants, each value spelling its identifier exactly and listed in
 * ordinal order of name. As const fields, their values are compiled into any code that references
 * them, so a changed value takes effect there only after that code is rebuilt. Several suffixes
 * such as Bm, Dj, Dw, Sl and Xh recur under different prefixes, so a key is told apart only by its
 * full string.
 */
namespace Alvorio.ImportMem
{
    /// <summary>
    /// 地区导入器使用的配置字段名与取值：值是配置文件中的字段名，配置未另给值处取常量自身的名字
    /// </summary>
    public static class ConstMy
    {
        /// <summary>
        /// Four BnFbfx_ keys open the list.
        /// </summary>
        public const string BnFbfx_Bm = "BnFbfx_Bm";
        public const string BnFbfx_Bz = "BnFbfx_Bz";
        public const string BnFbfx_Xh = "BnFbfx_Xh";
        public const string BnFbfx_Xh3 = "BnFbfx_Xh3";
        public const string DwgcColName_Lb = "DwgcColName_Lb";
        public const string Fbfx_Xh = "Fbfx_Xh";
        public const string Fbfx_Xm = "Fbfx_Xm";
        public const string Fbfx_Xm_ReeXx = "Fbfx_Xm_ReeXx";
        public const string Fbfx_Xmlx_ReeXx_Name1 = "Fbfx_Xmlx_ReeXx_Name1";
        public const string Fbfx_Xmlx_ReeXx_Name2 = "Fbfx_Xmlx_ReeXx_Name2";
        public const string Fbfx_Xmlx_ReeXx_Name4 = "Fbfx_Xmlx_ReeXx_Name4";
        /// <summary>
        /// Seven FeiyongLeibie_ keys, one per suffix from GC to ZT.
        /// </summary>
        public const string FeiyongLeibie_GC = "FeiyongLeibie_GC";
        public const string FeiyongLeibie_GF = "FeiyongLeibie_GF";
        public const string FeiyongLeibie_JRG = "FeiyongLeibie_JRG";
        public const string FeiyongLeibie_QTXM = "FeiyongLeibie_QTXM";
        public const string FeiyongLeibie_YBF = "FeiyongLeibie_YBF";
        public const string FeiyongLeibie_ZB = "FeiyongLeibie_ZB";
        public const string FeiyongLeibie_ZT = "FeiyongLeibie_ZT";
        public const string FylbColName = "FylbColName";
        /// <summary>
        /// Seven Gfsj_Lb_ keys come before Gfsj_Mc and Gfsj_Sl, which sit outside the Lb_ set.
        /// </summary>
        public const string Gfsj_Lb_Blf = "Gfsj_Lb_Blf";
        public const string Gfsj_Lb_HeBingYuQi = "Gfsj_Lb_HeBingYuQi";
        public const string Gfsj_Lb_JiaKgzt = "Gfsj_Lb_JiaKgzt";
        public const string Gfsj_Lb_Qfzjsysxq = "Gfsj_Lb_Qfzjsysxq";
        public const string Gfsj_Lb_Wccjfpqkb = "Gfsj_Lb_Wccjfpqkb";
        public const string Gfsj_Lb_Wcl = "Gfsj_Lb_Wcl";
        public const string Gfsj_Lb_Ysbjifzdt = "Gfsj_Lb_Ysbjifzdt";
        public const string Gfsj_Mc = "Gfsj_Mc";
        public const string Gfsj_Sl = "Gfsj_Sl";
        public const string Lb_Dwgc = "Lb_Dwgc";
        /// <summary>
        /// Seven Qtxm_ keys; Dj, Dw and Sl also recur in the Rcjhzmx_ group.
        /// </summary>
        public const string Qtxm_Bm = "Qtxm_Bm";
        public const string Qtxm_Bz = "Qtxm_Bz";
        public const string Qtxm_Dj = "Qtxm_Dj";
        public const string Qtxm_Dw = "Qtxm_Dw";
        public const string Qtxm_Sl = "Qtxm_Sl";
        public const string Qtxm_Xh = "Qtxm_Xh";
        public const string Qtxm_Xm = "Qtxm_Xm";
        public const string RcfVsZbf_Xh = "RcfVsZbf_Xh";
        /// <summary>
        /// Six Rcjhzmx_ keys end the list; Hj appears in no other group.
        /// </summary>
        public const string Rcjhzmx_Bm = "Rcjhzmx_Bm";
        public const string Rcjhzmx_Dj = "Rcjhzmx_Dj";
        public const string Rcjhzmx_Dw = "Rcjhzmx_Dw";
        public const string Rcjhzmx_Hj = "Rcjhzmx_Hj";
        public const string Rcjhzmx_Mc = "Rcjhzmx_Mc";
        public const string Rcjhzmx_Sl = "Rcjhzmx_Sl";
    }
}
