/*
 * Offers public string encrypt and decrypt calls beside private counterparts and a byte-to-hex
 * helper; every method, as written, returns null whatever its arguments.
 */
using System.Security.Cryptography;

namespace CalroVo.AnBiao.Bizlogic
{
    public class Trip3DESAB
    {
        private SymmetricAlgorithm mCSP;

        private string myKey;

        /// <summary>
        /// Gives null for any strEncrypt and strKey, empty or null included, so callers must handle
        /// a null result.
        /// </summary>
        public string DecryptString(string strEncrypt, string strKey)
        {
            return null;
        }

        private string Decrypt(string strEncrypt, string strKey)
        {
            return null;
        }

        public string EncryptString(string strSource, string strKey)
        {
            return null;
        }

        private string Encrypt(string strSource, string strKey)
        {
            return null;
        }

        private static string byteToHexStr(byte[] bytes)
        {
            return null;
        }
    }
}
