/*
 * Wraps an access key and secret bytes and turns data into signed, '@'-separated tokens. The core
 * is HMAC-SHA1 over the data with the secret, encoded as URL-safe Base64. SignWithData appends the
 * Base64 data itself so a verifier can recompute the signature. SignWithDataEncrypt additionally
 * SM4-encrypts both the data and the signature with the shared class-level key and IV. Verifiers
 * in TokenAuth must call the matching method with the same secret.
 */
using System.Security.Cryptography;
using System.Text;

namespace BrasaVo.Util
{

    /// <summary>
    /// 管理券发放的Token
    /// </summary>
    public class Mac
    {
        public const string SM4_SECRETKEY = "YOUR_SM4_SECRET_KEY";
        public const string SM4_IV = "alvorio@vector.safety";
        /// <summary>
        /// Appended as the fourth token part by SignWithDataEncrypt; CheckEncrypt only counts it.
        /// </summary>
        public const string SM4_FLAG = "encrypt";
        /// <summary>
        /// 管理券的访问密钥accessKey
        /// </summary>
        private string accessKey;
        /// <summary>
        /// 密钥secretKey
        /// </summary>
        private byte[] secretKey;
        /// <summary>
        /// 返回MAC
        /// </summary>
        public string AccessKey
        {
            get { return accessKey; }
            set { accessKey = value; }
        }
        /// <summary>
        /// 返回密钥
        /// </summary>
        public byte[] SecretKey
        {
            get { return secretKey; }
        }
        /// <summary>
        /// 构建Mac
        /// </summary>
        /// <param name="access">管理券的Token</param>
        /// <param name="secretKey">密钥，管理券的密钥</param>
        public Mac(string access, byte[] secretKey)
        {
            accessKey = access;
            this.secretKey = secretKey;
        }
        /// <summary>
        /// 签名算法
        /// </summary>
        /// <param name="data">待签名的内容</param>
        /// <returns>签名</returns>
        public string _sign(byte[] data)
        {
            // The signature depends only on the secret and the data, so the same input always
            // yields the same 28-character string.
            HMACSHA1 algorithm = new HMACSHA1(this.SecretKey);
            byte[] digest = algorithm.ComputeHash(data);
            return Base64URLSafe.Encode(digest);
        }
        /// <summary>
        /// 签名算法
        /// </summary>
        /// <param name="data">待签名的内容</param>
        /// <returns>签名</returns>
        public string _signEncrypt(byte[] data)
        {
            HMACSHA1 algorithm = new HMACSHA1(this.SecretKey);
            byte[] digest = algorithm.ComputeHash(data);
            return Base64URLSafe.Encode(digest).Replace("+", "-").Replace("/", "_");
        }
        /// <summary>
        /// URL安全的签名算法
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public string Sign(byte[] b)
        {
            return string.Format("{0}:{1}", this.accessKey, _sign(b));
        }
        /// <summary>
        /// 带数据签名的URL安全ACCESSTOKEN
        /// </summary>
        /// <param name="b">请求中的内容体。 一般来说，都会是json格式，图片的二进制，音频则是二进制流等等，不一而足。</param>
        /// <returns></returns>
        public string SignWithData(byte[] b)
        {
            string data = Base64URLSafe.Encode(b);
            // The signature covers the Base64 text, not the raw bytes, so a verifier hashes the
            // third part exactly as received.
            return string.Format("{0}@{1}@{2}", accessKey, _sign(Encoding.UTF8.GetBytes(data)), data);
        }

        /// <summary>
        /// 带数据加密的URL安全ACCESSTOKEN
        /// </summary>
        /// <param name="b">请求中的内容体。 一般来说，都会是json格式，图片的二进制，音频则是二进制流等等，不一而足。</param>
        /// <returns></returns>
        public string SignWithDataEncrypt(byte[] b)
        {
            string sm4Flag = SM4_FLAG;
            SM4Utils sm4 = new SM4Utils(SM4_SECRETKEY, SM4_IV, true);
            // The data is encrypted first, and the signature is computed over the upper-cased
            // ciphertext and then encrypted in turn; CheckEncrypt repeats these steps in the same
            // order.
            string data = sm4.Encrypt_CBC(Base64URLSafe.Encode(b)).ToUpper();
            string sign = sm4.Encrypt_CBC(_signEncrypt(Encoding.UTF8.GetBytes(data))).ToUpper();
            return string.Format("{0}@{1}@{2}@{3}", accessKey, sign, data, sm4Flag);
        }
    }
}
