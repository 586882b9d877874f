/*
 * Extracts a whole zip archive into a folder through SharpZipLib's FastZip, with an optional
 * password.
 */
using ICSharpCode.SharpZipLib.Zip;

namespace CalroVo.ZTBIntelligentEvaluation.Common
{
    /// <summary>
    /// 压缩文件处理
    /// </summary>
    public class ZipFile
    {
        /// <summary>
        /// 解压缩文件到指定目录（目录不存在时创建，同名文件覆盖）
        /// </summary>
        /// <param name="zipFilePath">压缩文件路径</param>
        /// <param name="unZipDir">解压目录</param>
        /// <param name="password">解压密码，空为无密码</param>
        public static void UnZipFile(string zipFilePath, string unZipDir, string password)
        {
            FastZip fastZip = new FastZip();
            // Null or empty means entries are read without a password.
            fastZip.Password = password;
            // A null file filter extracts every entry.
            fastZip.ExtractZip(zipFilePath, unZipDir, null);
        }
    }
}
