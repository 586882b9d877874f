/*
 * Five field-name constants, each equal to its own identifier, including the lower-case hc and xh.
 */
namespace Alvorio.ImportMem
{
    /// <summary>
    /// 清标表字段名：值是配置文件中的字段名，配置未另给值处取常量自身的名字
    /// </summary>
    public static class t_qb
    {
        public const string Glry = "Glry";
        public const string Glzj = "Glzj";
        public const string Remark = "Remark";
        public const string hc = "hc";
        public const string xh = "xh";
    }
}
