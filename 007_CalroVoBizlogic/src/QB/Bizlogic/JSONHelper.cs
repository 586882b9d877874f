/*
 * Thin static wrappers over Newtonsoft's JsonConvert, using its default settings, for turning
 * objects into JSON text and back.
 */
using Newtonsoft.Json;

namespace CalroVo.QB.Bizlogic
{
    public static class JSONHelper
    {
        /// <summary>
        /// 序列化为Json字符串
        /// </summary>
        public static string JsonSerializer(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Parses JSON text into a T, the reverse of JsonSerializer.
        /// </summary>
        public static T DeserializeObject<T>(string data)
        {
            return JsonConvert.DeserializeObject<T>(data);
        }

    }
}
