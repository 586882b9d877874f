/*
 * Three string constants, each equal to its identifier and compiled into referencing code.
 */
namespace Alvorio.ImportMem
{
    /// <summary>
    /// 合并品目用的字段名：值是配置文件中的字段名，配置未另给值处取常量自身的名字
    /// </summary>
    public static class DEFINE
    {
        public const string BENQI = "BENQI";
        public const string DIC_HEBINGPINMU = "DIC_HEBINGPINMU";
        public const string PINMUBIANHAO = "PINMUBIANHAO";
    }
}
