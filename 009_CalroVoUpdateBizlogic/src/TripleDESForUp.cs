/*
 * Encrypts bytes with Triple DES in CBC mode with PKCS7 padding and returns Base64 text, and
 * decrypts raw cipher bytes back to a UTF-8 string. Both directions use one static IV, set once in
 * the type initializer, so output decrypts only with the same key and that IV. DES3Decrypt takes
 * bytes rather than Base64, so callers decode the Base64 first.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace CalroVo.Update.Bizlogic
{
    public class TripleDESForUp
    {

        private static byte[] IV;
        static TripleDESForUp()
        {
            IV = null;
            IV = GetLegalIV();
        }

        /// <summary>
        /// 获取合法IV
        /// </summary>
        private static byte[] GetLegalIV()
        {
            string str = "PLACEHOLDER_IV_STRING_00";
            return Encoding.UTF8.GetBytes(str);
        }

        /// <summary>
        /// 自定义密码
        /// </summary>
        public static byte[] GetSK192()
        {
            byte[] key = Encoding.UTF8.GetBytes("PLACEHOLDER_KEY");
            return key;
        }
        /// <summary>
        /// 数据加密
        /// </summary>
        public static string DES3Encrypt(byte[] data, byte[] key)
        {
            MemoryStream mStream = new MemoryStream();
            //实例3DES
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Mode = CipherMode.CBC;
            tdes.Padding = PaddingMode.PKCS7;
            //设置密钥及密钥向量
            CryptoStream cStream = new CryptoStream(mStream, tdes.CreateEncryptor(key, IV), CryptoStreamMode.Write);
            cStream.Write(data, 0, data.Length);
            // FlushFinalBlock writes the last padded block; reading the stream before it would
            // leave that block out.
            cStream.FlushFinalBlock();
            byte[] ret = mStream.ToArray();
            cStream.Close();
            mStream.Close();
            return Convert.ToBase64String(ret);
        }
        /// <summary>
        /// 数据解密
        /// </summary>
        public static string DES3Decrypt(byte[] data, byte[] key)
        {
            MemoryStream msDecrypt = new MemoryStream(data);
            //实例3DES
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Mode = CipherMode.CBC;
            tdes.Padding = PaddingMode.PKCS7;
            //设置密钥及密钥向量
            CryptoStream csDecrypt = new CryptoStream(msDecrypt, tdes.CreateDecryptor(key, IV), CryptoStreamMode.Read);
            // A buffer the size of the ciphertext is enough because PKCS7 plaintext is always
            // shorter than its ciphertext.
            byte[] fromEncrypt = new byte[data.Length];
            int total = 0, n;
            // Read can return fewer bytes than requested, so the loop runs until the stream ends
            // or the buffer fills, leaving total as the unpadded plaintext length.
            while (total < fromEncrypt.Length && (n = csDecrypt.Read(fromEncrypt, total, fromEncrypt.Length - total)) > 0)
                total += n;
            // Only the first total bytes are decoded, so the unused tail of the buffer is not
            // included.
            return Encoding.UTF8.GetString(fromEncrypt, 0, total);
        }
    }
}
