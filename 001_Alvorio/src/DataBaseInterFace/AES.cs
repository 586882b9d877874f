/*
 * Encrypts and decrypts strings with Rijndael, taking the key and IV as the UTF-8 bytes of two
 * settable strings and producing or accepting Base64 text. Each call reads Key and IV afresh, so
 * text must be decrypted with the same pair that encrypted it. The one-argument methods swallow
 * failures inside their try blocks and return null. The overloads that take returnNull map that
 * null to string.Empty unless returnNull is true.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace DataBaseInterFace
{
    /// <summary>
    /// 字符串加密解密
    /// </summary>
    internal class AES
    {
        /// <summary>
        /// key，必须为32位
        /// </summary>
        public string Key
        {
            get
            {
                return m_key;
            }
            set
            {
                m_key = value;
            }
        }
        /// <summary>
        /// 偏移向量，必须为16位
        /// </summary>
        public string IV
        {
            get
            {
                return m_IV;
            }
            set
            {
                m_IV = value;
            }
        }
        /// <summary>
        /// The UTF-8 byte count of the key, not its character count, must be a size Rijndael
        /// accepts. Any other size makes CreateEncryptor or CreateDecryptor throw inside the try,
        /// so the methods return null.
        /// </summary>
        private string m_key = "PLACEHOLDER_KEY_0123456789ABCDEF";
        /// <summary>
        /// The IV must encode to exactly 16 UTF-8 bytes to match Rijndael's default 128-bit block.
        /// It seeds the default CBC mode.
        /// </summary>
        private string m_IV = "PLACEHOLDER_IV__";

        #region 加密
        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="plainStr">待加密字符串</param>
        /// <returns></returns>
        public string AESEncrypt(string plainStr)
        {
            // These conversions run before the try, so an exception here, such as from a null
            // plainStr, reaches the caller instead of becoming null.
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes(Key);
            byte[] ivArray = UTF8Encoding.UTF8.GetBytes(IV);
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(plainStr);

            string cooperCode = null;//加密的密文
            try
            {
                using (Rijndael rDel = Rijndael.Create())
                {
                    using (MemoryStream output = new MemoryStream())
                    {
                        using (CryptoStream input = new CryptoStream(output, rDel.CreateEncryptor(keyArray, ivArray), CryptoStreamMode.Write))
                        {
                            input.Write(toEncryptArray, 0, toEncryptArray.Length);
                            // FlushFinalBlock writes the padded last block, so with the default
                            // PKCS7 padding the output is always whole 16-byte blocks. For
                            // example, 5 input bytes give 16 bytes (24 Base64 characters), and 16
                            // input bytes give 32 bytes (44 characters).
                            input.FlushFinalBlock();
                            cooperCode = Convert.ToBase64String(output.ToArray());
                        }
                    }

                }
            }
            catch { }

            return cooperCode;
        }
        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="plainStr"></param>
        /// <param name="returnNull">失败时返回null</param>
        /// <returns></returns>
        public string AESEncrypt(string plainStr, bool returnNull)
        {
            string ret = AESEncrypt(plainStr);

            if (returnNull == false)
            {
                // A successful encryption is never empty, since even empty input pads to one
                // block. So string.Empty here always means failure.
                return ret != null ? ret : string.Empty;
            }
            else
            {
                return ret;
            }
        }
        #endregion

        #region 解密
        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="encryptStr">密文字符串</param>
        /// <returns></returns>
        public string AESDecrypt(string encryptStr)
        {
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes(Key);
            byte[] ivArray = UTF8Encoding.UTF8.GetBytes(IV);

            string plainStr = null;
            try
            {
                // Decoding sits inside the try, so malformed Base64 gives null rather than an
                // exception.
                byte[] toDecryptArray = Convert.FromBase64String(encryptStr);
                using (Rijndael rDel = Rijndael.Create())
                {
                    using (MemoryStream output = new MemoryStream())
                    {
                        using (CryptoStream input = new CryptoStream(output, rDel.CreateDecryptor(keyArray, ivArray), CryptoStreamMode.Write))
                        {
                            input.Write(toDecryptArray, 0, toDecryptArray.Length);
                            // FlushFinalBlock checks and strips the padding. A wrong key or IV, or
                            // a length that is not a multiple of 16, normally fails here and
                            // yields null.
                            input.FlushFinalBlock();
                            plainStr = UTF8Encoding.UTF8.GetString(output.ToArray());
                        }
                    }
                }
            }
            catch { }

            return plainStr;
        }
        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="encryptStr"></param>
        /// <param name="returnNull">失败时返回null</param>
        /// <returns></returns>
        public string AESDecrypt(string encryptStr, bool returnNull)
        {
            string ret = AESDecrypt(encryptStr);

            if (returnNull == false)
            {
                // Here string.Empty can mean either a failure or a ciphertext of an empty string.
                return ret != null ? ret : string.Empty;
            }
            else
            {
                return ret;
            }
        }
        #endregion
    }
}
