/*
 * Produces Base64 text with '+' and '/' swapped for '-' and '_', from a string's UTF-8 bytes or
 * from raw bytes. Padding '=' is kept, and null or empty input gives an empty string rather than
 * an exception.
 */
using System;
using System.Text;

namespace BrasaVo.Util
{
    public static class Base64URLSafe
    {
        /// <summary>
        /// 用于Url安全的Base64，由于三个要用到URL的参数Base64结果字符串都可能会有+和/，而+和/又是受URL保留的 
        /// 所以需要对其进行处理，将+换成-，将/换成_ 
        /// </summary>
        public static string Encode(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            byte[] bText = Encoding.UTF8.GetBytes(text);
            string sEncode = Convert.ToBase64String(bText);
            sEncode = sEncode.Replace('+', '-').Replace('/', '_');
            return sEncode;
        }
        public static string ToBase64URLSafe(string str)
        {
            return Encode(str);
        }
        /// <summary>
        /// 字节数组进行URLSafe的Base64编码
        /// </summary>
        /// <param name="bs">输入字节数组</param>
        /// <returns></returns>
        public static string Encode(byte[] bs)
        {
            // Mac passes 20-byte HMAC-SHA1 digests here, which encode to 28 characters ending in
            // one '='.
            if (bs == null || bs.Length == 0)
            {
                return "";
            }
            String text = Convert.ToBase64String(bs);
            text = text.Replace('+', '-').Replace('/', '_');
            return text;
        }
    }
}
