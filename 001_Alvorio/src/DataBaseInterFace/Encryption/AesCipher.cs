/*
 * Encrypts and decrypts strings with Rijndael, turning Key and the IV from UTF-8 text into bytes
 * on every call and carrying ciphertext as Base64. Encrypt and Decrypt return null when the cipher
 * step fails. EncryptString and DecryptString wrap them and, when accurate is false, turn that
 * null into an empty string.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace DataBaseInterFace.Encryption
{
    /// <summary>
    /// 加密解密类
    /// </summary>
    class AesCipher
    {
        /// <summary>
        /// 密钥
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 向量
        /// </summary>
        public string GetIV() { return v_IV; }
        /// <summary>
        /// 向量
        /// </summary>
        public void SetIV( string p) { this.v_IV = p; }
        private string v_IV;

        public AesCipher()
        {
            // Every instance starts with the same key and IV, so text encrypted by one instance
            // decrypts with another unless Key or SetIV changes them.
            Key = "855ff2744d3840dd962d659189628b59";
            v_IV = "1qwrr7m0su5n$#@z";//向量
        }

        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="str">需要加密的明文</param>
        /// <returns>加密后字符串</returns>
        public string Encrypt(string str)
        {
            // The UTF-8 bytes of Key must be 16, 24 or 32 long and those of the IV 16; other
            // lengths make CreateEncryptor throw, which ends as null.
            Byte[] b_key = Encoding.UTF8.GetBytes(this.Key);
            Byte[] b_iv = Encoding.UTF8.GetBytes(this.GetIV());

            Byte[] inputByteArray = Encoding.UTF8.GetBytes(str);

            string encrypt = null;            

            try
            {
                using (Rijndael aes = Rijndael.Create())
                {
                    using (MemoryStream mStream = new MemoryStream())
                    {
                        using (CryptoStream cStream = new CryptoStream(mStream, aes.CreateEncryptor(b_key, b_iv), CryptoStreamMode.Write))
                        {
                            cStream.Write(inputByteArray, 0, inputByteArray.Length);
                            // FlushFinalBlock writes the padded last block before ToArray reads
                            // the buffer; with the default 16-byte block, 5 bytes of input give 16
                            // bytes of output and 24 Base64 characters.
                            cStream.FlushFinalBlock();
                            encrypt = Convert.ToBase64String(mStream.ToArray());
                        }
                    }
                }
            }
            catch
            {
            }

            return encrypt;

        }
        public string EncryptString(string str, bool accurate)
        {
            string data = Encrypt(str);
            // With accurate set, null is passed through so a caller can tell a failed call from a
            // real result.
            if (!accurate)
            {
                return data ?? string.Empty;
            }
            else
                return data;
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="str">需要解密的辅助</param>
        /// <returns>解密后的明文</returns>
        public string Decrypt(string str)
        {
            Byte[] b_key = Encoding.UTF8.GetBytes(this.Key);
            Byte[] b_iv = Encoding.UTF8.GetBytes(this.GetIV());
            // Base64 parsing sits outside the try, so malformed input throws to the caller instead
            // of returning null.
            Byte[] inputByteArray = Convert.FromBase64String(str);
            string decrypt = null;
            try
            {
                using (Rijndael aes = Rijndael.Create())
                {
                    using (MemoryStream mStream = new MemoryStream())
                    {
                        using (CryptoStream cStream = new CryptoStream(mStream, aes.CreateDecryptor(b_key, b_iv), CryptoStreamMode.Write))
                        {
                            cStream.Write(inputByteArray, 0, inputByteArray.Length);
                            // A wrong key or IV, or damaged data, typically fails the padding
                            // check here, and the catch below turns that into null.
                            cStream.FlushFinalBlock();
                            decrypt = Encoding.UTF8.GetString(mStream.ToArray());
                        }
                    }
                }
            }
            catch { }
            return decrypt;
        }
        public string DecryptString(string code, bool accurate)
        {
            string data = Decrypt(code);
            if (!accurate)
            {
                return data ?? string.Empty;
            }
            else
                return data;
        }

    }
}
