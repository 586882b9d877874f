/*
 * Five string constants, not enum members, so they compare as text and carry no numeric values.
 */
namespace Alvorio.ImportMem
{
    /// <summary>
    /// 对象类别：值是配置文件中的字段名，配置未另给值处取常量自身的名字
    /// </summary>
    public static class EnumOBJLB
    {
        public const string FBDWGCCUN = "FBDWGCCUN";
        public const string FBDWGCFEI = "FBDWGCFEI";
        public const string FBDWGCHZ = "FBDWGCHZ";
        public const string FBDWGCJB = "FBDWGCJB";
        public const string FBDWGCREN = "FBDWGCREN";
    }
}
