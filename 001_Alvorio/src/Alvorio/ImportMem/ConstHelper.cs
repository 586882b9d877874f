/*
 * Holds one string constant whose value matches its identifier.
 */
namespace Alvorio.ImportMem
{
    /// <summary>
    /// 费用类别：值是配置文件中的字段名，配置未另给值处取常量自身的名字
    /// </summary>
    public static class ConstHelper
    {
        public const string FylbQt = "FylbQt";
    }
}
