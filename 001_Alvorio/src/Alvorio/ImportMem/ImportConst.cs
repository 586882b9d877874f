/*
 * Holds the string keys used during import. Each value is spelled exactly like its constant's
 * name, so nameof on a constant gives the same text as its value.
 */
namespace Alvorio.ImportMem
{
    /// <summary>
    /// 导入用的配置字段名与标记值：值是配置文件中的字段名，配置未另给值处取常量自身的名字
    /// </summary>
    public static class ImportConst
    {
        /// <summary>
        /// Because these are const, their values are compiled into any calling assembly, so
        /// changing a value means rebuilding every user of it.
        /// </summary>
        public const string FIELD_BH = "FIELD_BH";
        public const string FIELD_FQXM = "FIELD_FQXM";
        public const string GCL_DLF = "GCL_DLF";
        public const string KEY_NMGSL13_MTGC_SFFBFX = "KEY_NMGSL13_MTGC_SFFBFX";
        public const string KEY_NMGSL30_CSXM_ONTHER_AMOUNT_ADD = "KEY_NMGSL30_CSXM_ONTHER_AMOUNT_ADD";
        public const string KEY_NMGSL30_Exists = "KEY_NMGSL30_Exists";
        public const string KEY_NMGSL30_FBFX_ONTHER_AMOUNT_ADD = "KEY_NMGSL30_FBFX_ONTHER_AMOUNT_ADD";
        public const string KEY_NMGSL30_FBFX_TB = "KEY_NMGSL30_FBFX_TB";
        public const string KEY_NMGSL30_INIT_ONTHER_AMOUNT = "KEY_NMGSL30_INIT_ONTHER_AMOUNT";
        public const string KEY_NMGSL30_KEY_ChooseColor = "KEY_NMGSL30_KEY_ChooseColor";
        public const string KEY_NMGSL30_Normal = "KEY_NMGSL30_Normal";
    }
}
