/*
 * Builds paths for temporary files. GetUniqueTempFilePath only composes a name and creates nothing
 * on disk.
 */
using System;
using System.IO;

namespace ElnoLia
{
    /// <summary>
    /// 编码解码用到的公共方法.
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// 公共字段.
        /// </summary>
        public class CommonField
        {
            /// <summary>
            /// 临时文件的扩展名.
            /// </summary>
            public const string Gg3 = ".tmp";
        }

        /// <summary>
        /// 取一个不重复的临时文件路径:放在源文件所在目录,没有源文件时放在系统临时目录.
        /// </summary>
        /// <param name="filePath">源文件路径,可为空.</param>
        /// <param name="extension">临时文件的扩展名.</param>
        /// <returns>临时文件路径(文件尚未创建).</returns>
        public static string GetUniqueTempFilePath(string filePath, string extension)
        {
            // GetFullPath first resolves a relative filePath against the current directory, so the
            // temp file lands beside the resolved source file.
            string dir = string.IsNullOrEmpty(filePath) ? Path.GetTempPath() : Path.GetDirectoryName(Path.GetFullPath(filePath));
            // The "N" format gives 32 hex digits without hyphens, so with extension ".tmp" the
            // name is 36 characters. The extension is appended as given, so it needs its own
            // leading dot.
            return Path.Combine(dir, Guid.NewGuid().ToString("N") + extension);
        }
    }
}
