/*
 * Hashes strings with MD5 and renders the 16-byte digest as 32 upper-case hexadecimal characters;
 * SM4Utils uses this to turn its key and IV strings into 16-byte values. Empty or null input
 * returns null instead of a hash.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace BrasaVo.Util
{
    public class MD5Utils
    {
        /// <summary>
        /// 字符串转16进制
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string MD5Encrypt(string input)
        {
            return MD5Encrypt(input, new UTF8Encoding());
        }
        /// <summary>
        /// 功能描述：16进制加密，高8位有符号
        /// </summary>
        /// <param name="input"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string MD5Encrypt(string input, int length)
        {
            String res = MD5Encrypt(input, new UTF8Encoding());
            // Length 16 keeps the middle 16 hex characters, offsets 8 through 23, which are bytes
            // 4 to 11 of the digest; any other length returns all 32.
            if (length == 16 && res != null)
            {
                res = res.Substring(8, 16);
            }
            return res;
        }
        /// <summary>
        /// 字符串转16进制
        /// </summary>
        /// <param name="input"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        public static string MD5Encrypt(string input, System.Text.Encoding encode)
        {
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }
            MD5CryptoServiceProvider hs = new MD5CryptoServiceProvider();
            byte[] hash = hs.ComputeHash(encode.GetBytes(input));
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // X2 writes each byte as two upper-case hex digits, so 0x0A becomes 0A.
                builder.Append(hash[i].ToString("X2"));
            }
            return builder.ToString();
        }

    }
}
