/*
 * Tests BrasaVo token creation and checking with an explicit secret, checks against apps listed in
 * a config file, and the SM4 cipher helpers. Check without a secret and CheckEncrypt read the
 * AlvorioServiceClientApp section. CheckWithConfig therefore starts a child AppDomain whose
 * configuration file is a temp file holding only app1/secret1. Tokens go in and results come out
 * as string arrays through SetData and GetData, and the static CheckInDomain runs inside that
 * domain through DoCallBack.
 */
using System;
using System.IO;
using System.Text;
using BrasaVo.Auth;
using BrasaVo.Util;
using Xunit;

namespace Tests.Part005
{
    public class TokenAuthTests
    {
        /// <summary>
        /// One configured entry, AppKey app1 with AppSecret secret1. The tests build tokens that
        /// match it, use another key, or use another secret.
        /// </summary>
        private const string Config =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>" +
            "<section name=\"AlvorioServiceClientApp\" type=\"BrasaVo.BrasaVoSectionHandler, BrasaVo\"/>" +
            "</configSections><AlvorioServiceClientApp>" +
            "<add AppKey=\"app1\" AppSecret=\"secret1\" AppName=\"清标\"/>" +
            "</AlvorioServiceClientApp></configuration>";

        /// <summary>
        /// 在以测试自己的配置文件启动的 AppDomain 里检查 token（Check 和 CheckEncrypt 读 AlvorioServiceClientApp 配置节）
        /// </summary>
        private static string[] CheckWithConfig(params string[] tokens)
        {
            string configFile = Path.Combine(Path.GetTempPath(), "p005_" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(configFile, Config);
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(new Uri(typeof(TokenAuth).Assembly.CodeBase).LocalPath),
                ConfigurationFile = configFile
            };
            AppDomain domain = AppDomain.CreateDomain("p005", null, setup);
            try
            {
                // Inputs must be set before DoCallBack, and results can be read only after it
                // returns.
                domain.SetData("tokens", tokens);
                domain.DoCallBack(CheckInDomain);
                return (string[])domain.GetData("results");
            }
            finally
            {
                // finally unloads the domain and deletes the temp config even if the callback
                // throws.
                AppDomain.Unload(domain);
                File.Delete(configFile);
            }
        }

        private static void CheckInDomain()
        {
            string[] tokens = (string[])AppDomain.CurrentDomain.GetData("tokens");
            string[] results = new string[tokens.Length];
            for (int i = 0; i < tokens.Length; i++)
            {
                // Tokens are routed by shape. Four '@'-separated parts means the encrypted form,
                // and its bool becomes "True" or "False". Anything else goes to Check, which
                // returns a message string, where "" means the token passed.
                results[i] = tokens[i].Split('@').Length == 4
                    ? TokenAuth.CheckEncrypt(tokens[i]).ToString()
                    : TokenAuth.Check(tokens[i]);
            }
            AppDomain.CurrentDomain.SetData("results", results);
        }

        [Fact]
        public void Token_CheckedWithSecret_ExpiredRefused()
        {
            Mac mac = new Mac("app1", Encoding.UTF8.GetBytes("secret1"));
            string token = TokenAuth.CreateToken(mac);

            Assert.True(TokenAuth.Check(token, "secret1"));
            Assert.False(TokenAuth.Check(token, "secret2"));
            // A negative second argument makes a token that is already expired, so the right
            // secret still fails.
            Assert.False(TokenAuth.Check(TokenAuth.CreateToken(mac, -10), "secret1"));
        }

        [Fact]
        public void Token_CheckedAgainstConfiguredApps()
        {
            Mac mac = new Mac("app1", Encoding.UTF8.GetBytes("secret1"));
            string token = TokenAuth.CreateToken(mac);
            string[] parts = token.Split('@');

            // Results follow input order: valid, unknown app2, tampered, expired, valid encrypted,
            // encrypted with the wrong secret, expired encrypted.
            string[] results = CheckWithConfig(
                token,
                TokenAuth.CreateToken(new Mac("app2", Encoding.UTF8.GetBytes("secret1"))),
                parts[0] + "@" + parts[1] + "x@" + parts[2],
                TokenAuth.CreateToken(mac, -10),
                TokenAuth.CreateTokenEncrypt(mac),
                TokenAuth.CreateTokenEncrypt(new Mac("app1", Encoding.UTF8.GetBytes("secret2"))),
                TokenAuth.CreateTokenEncrypt(mac, -10));

            Assert.Equal("", results[0]);
            Assert.Equal("Token验证失败，AppKey不正确。", results[1]);
            Assert.Equal("Token验证失败，校验不通过。", results[2]);
            Assert.Equal("Token验证失败，已过期。", results[3]);
            Assert.Equal("True", results[4]);
            Assert.Equal("False", results[5]);
            Assert.Equal("False", results[6]);
        }

        [Fact]
        public void SM4_KnownAnswer_AndEcbCbcRoundTrips()
        {
            // GB/T 32907 示例：密钥与明文均为 0123456789abcdeffedcba9876543210
            byte[] block = Org.BouncyCastle.Utilities.Encoders.Hex.Decode("0123456789abcdeffedcba9876543210");
            SM4 sm4 = new SM4();
            SM4_Context ctx = new SM4_Context();
            // Padding is off because the input is exactly one 16-byte block, so the output can be
            // compared with the known one-block ciphertext.
            ctx.isPadding = false;
            sm4.sm4_setkey_enc(ctx, block);
            Assert.Equal("681edf34d206965e86b3e94f536e4246", Org.BouncyCastle.Utilities.Encoders.Hex.ToHexString(sm4.sm4_crypt_ecb(ctx, block)));

            string text = "清标服务 token 2026";
            SM4Utils ecb = new SM4Utils("1234567890abcdef", "", false, Encoding.UTF8);
            string ecbCipher = ecb.Encrypt_ECB(text);
            // The 23 UTF-8 bytes of the text need two 16-byte blocks. The fixed length of 64
            // characters catches any change in padding or in how the ciphertext is written out.
            Assert.Equal(64, ecbCipher.Length);
            Assert.Equal(text, ecb.Decrypt_ECB(ecbCipher));

            SM4Utils cbc = new SM4Utils(Mac.SM4_SECRETKEY, Mac.SM4_IV, true, Encoding.UTF8);
            string cbcCipher = cbc.Encrypt_CBC(text);
            // Only the IV differs, so a changed CBC ciphertext shows that the IV is really used.
            // Decrypting with the first settings must give back the text.
            Assert.NotEqual(cbcCipher, new SM4Utils(Mac.SM4_SECRETKEY, "other-iv", true, Encoding.UTF8).Encrypt_CBC(text));
            Assert.Equal(text, cbc.Decrypt_CBC(cbcCipher));
        }
    }
}
