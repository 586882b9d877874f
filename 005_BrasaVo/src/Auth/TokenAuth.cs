/*
 * Issues and verifies time-limited tokens for client apps. The two creators compute an expiry in
 * Unix seconds and pass its decimal digits to Mac, which returns an '@'-joined token. Each checker
 * splits a token and takes the app secret either from the caller or from configuration. It then
 * recomputes the signature over the token's data part with the matching Mac method. Only after
 * that does it decode that part back into the expiry and compare it with the current UTC time.
 * Check(string) names the failure, while the other checkers return a bool.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using BrasaVo.Util;

namespace BrasaVo.Auth
{
    public class TokenAuth
    {
        /// <summary>
        /// 获取Token
        /// </summary>
        /// <param name="mac">生成token的Mac</param>
        /// <param name="expires">失效时间（秒）</param>
        /// <returns></returns>
        public static string CreateToken(Mac mac, long expires = 300)
        {
            DateTime dt = DateTime.Now;
            dt = dt.ToUniversalTime();
            // Ticks are 100-nanosecond units, so dividing the UTC offset from the Unix epoch by
            // 10,000,000 gives whole seconds (25,000,000 ticks truncate to 2); adding the default
            // 300 puts the deadline five minutes ahead.
            ulong deadline = (ulong)((dt.Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / 10000000 + expires);
            // The token reads AppKey@signature@data, where data is the deadline digits in URL-safe
            // Base64 and is the part the Check overloads decode.
            return mac.SignWithData(Encoding.UTF8.GetBytes(deadline.ToString()));
        }
        /// <summary>
        /// 获取加密Token
        /// </summary>
        /// <param name="mac">生成token的Mac</param>
        /// <param name="expires">失效时间（秒）</param>
        /// <returns></returns>
        public static string CreateTokenEncrypt(Mac mac, long expires = 120)
        {
            DateTime dt = DateTime.Now;
            dt = dt.ToUniversalTime();
            ulong deadline = (ulong)((dt.Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / 10000000 + expires);
            // Yields the four-part AppKey@signature@data@flag form that CheckEncrypt accepts.
            return mac.SignWithDataEncrypt(Encoding.UTF8.GetBytes(deadline.ToString()));
        }

        /// <summary>
        /// 检查Token
        /// </summary>
        /// <param name="Token">AppKey@Sign@timestamp@flag</param>
        /// <returns>是否正确的Token</returns>
        public static bool CheckEncrypt(string Token)
        {
            string[] t = Token.Split(new char[] { '@' });

            // A key containing '@' changes the part count and fails here; the fourth part, the
            // flag, is never compared.
            if (t.Length != 4)
            {
                return false;
            }

            // The list is the one BrasaVoSectionHandler builds; the as-cast gives null if the
            // section holds another type.
            List<ClientApp> list = ConfigurationManager.GetSection("AlvorioServiceClientApp") as List<ClientApp>;
            string AppKey = t[0];
            ClientApp ca = list.Find(x => x.AppKey == AppKey);
            if (ca == null || string.IsNullOrEmpty(ca.AppKey) || ca.AppKey != AppKey)
            {
                return false;
            }

            string AccessSecret = t[1];
            string timestamp = t[2];
            Mac mac = new Mac(ca.AppKey, Encoding.UTF8.GetBytes(ca.AppSecret));
            SM4Utils sm4 = new SM4Utils(Mac.SM4_SECRETKEY, Mac.SM4_IV, true);
            // Rebuilds the signature as SignWithDataEncrypt did: HMAC-SHA1 over the
            // still-encrypted data part, then SM4-CBC, then upper case. Only the same secret and
            // unaltered data compare equal.
            string sm4Sign = sm4.Encrypt_CBC(mac._signEncrypt(Encoding.UTF8.GetBytes(timestamp))).ToUpper();

            if (AccessSecret != sm4Sign)
            {
                return false;
            }


            ulong deadline = 0;
            try
            {
                // SM4 decryption restores the URL-safe Base64 text, whose '-' and '_' go back to
                // '+' and '/' before decoding to the deadline digits; bad hex, bad Base64 or bad
                // digits all end in the catch.
                var time = Encoding.UTF8.GetString(Convert.FromBase64String(sm4.Decrypt_CBC(timestamp).Replace('-', '+').Replace('_', '/')));
                deadline = Convert.ToUInt64(time);
            }
            catch
            {
                return false;
            }

            DateTime dt = DateTime.Now;
            dt = dt.ToUniversalTime();
            // Strictly greater, so a token is still accepted during its deadline second.
            if (((ulong)(dt.Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / 10000000) > deadline)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检查Token
        /// </summary>
        /// <param name="Token">AppKey@Sign@timestamp</param>
        /// <param name="AppSecret">应用私钥</param>
        /// <returns>是否正确的Token</returns>
        public static bool Check(string Token, string AppSecret)
        {
            string[] t = Token.Split(new char[] { '@' });

            if (t.Length != 3)
            {
                return false;
            }

            string AppKey = t[0];
            // Here the secret comes from the caller instead of configuration, and an empty key or
            // secret is rejected.
            if (string.IsNullOrEmpty(AppKey) || string.IsNullOrEmpty(AppSecret))
            {
                return false;
            }
            string AccessSecret = t[1];
            string timestamp = t[2];
            Mac mac = new Mac(AppKey, Encoding.UTF8.GetBytes(AppSecret));
            // Hashes the Base64 text of the data part, as SignWithData signed it, so a changed
            // deadline or a wrong secret fails the comparison.
            string _sign = mac._sign(Encoding.UTF8.GetBytes(timestamp));
            if (AccessSecret != _sign)
            {
                return false;
            }


            ulong deadline = 0;
            try
            {
                var time = Encoding.UTF8.GetString(Convert.FromBase64String(timestamp.Replace('-', '+').Replace('_', '/')));
                deadline = Convert.ToUInt64(time);
            }
            catch
            {
                return false;
            }

            DateTime dt = DateTime.Now;
            dt = dt.ToUniversalTime();
            if (((ulong)(dt.Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / 10000000) > deadline)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 检查Token
        /// </summary>
        /// <param name="Token">AppKey@Sign@timestamp</param>
        /// <returns>是否正确的Token</returns>
        public static string Check(string Token)
        {
            // Same steps as the two-argument overload, but the secret is found by AppKey and each
            // failure returns its own message; an empty string means valid.
            string[] t = Token.Split(new char[] { '@' });

            if (t.Length != 3)
            {
                return "Token验证失败，参数不正确。";
            }

            List<ClientApp> list = ConfigurationManager.GetSection("AlvorioServiceClientApp") as List<ClientApp>;
            string AppKey = t[0];
            ClientApp ca = list.Find(x => x.AppKey == AppKey);
            if (ca==null||(string.IsNullOrEmpty(ca.AppKey) || ca.AppKey != AppKey))
            {
                return "Token验证失败，AppKey不正确。";
            }

            string AccessSecret = t[1];
            string timestamp = t[2];
            Mac mac = new Mac(ca.AppKey, Encoding.UTF8.GetBytes(ca.AppSecret));
            string _sign = mac._sign(Encoding.UTF8.GetBytes(timestamp));
            if (AccessSecret != _sign)
            {
                return "Token验证失败，校验不通过。";
            }


            ulong deadline = 0;
            try
            {
                var time = Encoding.UTF8.GetString(Convert.FromBase64String(timestamp.Replace('-', '+').Replace('_', '/')));
                deadline = Convert.ToUInt64(time);
            }
            catch
            {
                return "Token验证失败，时间戳不正确。";
            }

            DateTime dt = DateTime.Now;
            dt = dt.ToUniversalTime();
            if (((ulong)(dt.Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / 10000000) > deadline)
            {
                return "Token验证失败，已过期。";
            }

            return "";
        }
    }
}
