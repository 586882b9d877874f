/*
 * Resolves service URLs by key. Entries put into the static Urls dictionary take precedence over
 * appSettings.
 */
using System.Collections.Generic;
using System.Configuration;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    /// <summary>
    /// 服务地址设置
    /// </summary>
    public class WebSetInfoHelper
    {
        /// <summary>
        /// 服务地址（键：mpserverurl、qingbiaourl ...），未设置的键取配置文件 appSettings 中的同名值
        /// </summary>
        public static Dictionary<string, string> Urls = new Dictionary<string, string>();

        /// <summary>
        /// 获取服务地址
        /// </summary>
        public static string GetUrl(string key)
        {
            string url;
            if (Urls.TryGetValue(key, out url))
            {
                return url;
            }
            // A key set in neither place gives "" rather than null, so callers must test for an
            // empty string.
            return ConfigurationManager.AppSettings[key] ?? "";
        }
    }
}
