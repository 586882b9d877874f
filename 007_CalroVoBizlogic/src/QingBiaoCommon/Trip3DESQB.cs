/*
 * Encrypts and decrypts UTF-8 strings with Triple DES and exchanges the ciphertext as Base64. Both
 * methods derive the key from the passphrase in the same way. Both also set identical mode,
 * padding and IV on the shared algorithm instance before each call, so decryption needs the same
 * Key that was used to encrypt.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CalroVo.Bizlogic.QingBiaoCommon
{
    public class Trip3DESQB
    {
        /// <summary>
        /// Both methods share this instance and reconfigure it on every call, so one object should
        /// not be used from two threads at once.
        /// </summary>
        private SymmetricAlgorithm mCSP;

        private string sKey;

        public string DecryptString(string Value, string Key)
        {
            sKey = GetMD5_Str(Key);
            // The MD5 hex string is 32 characters, all valid Base64, so it decodes to 24 bytes,
            // which is the three-key Triple DES key length.
            mCSP.Key = Convert.FromBase64String(sKey);
            mCSP.IV = Convert.FromBase64String("sMrUNxtyqOE=");
            mCSP.Mode = CipherMode.ECB;
            mCSP.Padding = PaddingMode.PKCS7;
            ICryptoTransform transform = mCSP.CreateDecryptor(mCSP.Key, mCSP.IV);
            byte[] array = Convert.FromBase64String(Value);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
            cryptoStream.Write(array, 0, array.Length);
            // FlushFinalBlock processes the last block and its PKCS7 padding before the memory
            // stream is read back.
            cryptoStream.FlushFinalBlock();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(memoryStream.ToArray());
        }

        public string EncryptString(string Value, string Key)
        {
            sKey = GetMD5_Str(Key);
            mCSP.Key = Convert.FromBase64String(sKey);
            mCSP.IV = Convert.FromBase64String("sMrUNxtyqOE=");
            mCSP.Mode = CipherMode.ECB;
            mCSP.Padding = PaddingMode.PKCS7;
            ICryptoTransform transform = mCSP.CreateEncryptor(mCSP.Key, mCSP.IV);
            byte[] bytes = Encoding.UTF8.GetBytes(Value);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
            cryptoStream.Write(bytes, 0, bytes.Length);
            cryptoStream.FlushFinalBlock();
            cryptoStream.Close();
            return Convert.ToBase64String(memoryStream.ToArray());
        }

        private static string GetMD5_Str(string str)
        {
            MD5 mD = MD5.Create();
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            byte[] array = mD.ComputeHash(bytes);
            StringBuilder stringBuilder = new StringBuilder();
            byte[] array2 = array;
            foreach (byte b in array2)
            {
                // Each byte becomes two uppercase hex digits, so the 16 hash bytes become 32
                // characters.
                stringBuilder.Append(b.ToString("X2"));
            }
            return stringBuilder.ToString();
        }

        public Trip3DESQB()
        {
            mCSP = new TripleDESCryptoServiceProvider();
            sKey = "";
        }
    }
}
