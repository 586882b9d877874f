// Stand-in for AlvorioWinLib.Common.GMCryptoUti.SM2Utils (outside library, not in this source):
// SM2 public-key encryption handed on to BouncyCastle (curve sm2p256v1, ciphertext C1C2C3 as hex).
using System.Text;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;

namespace AlvorioWinLib.Common.GMCryptoUti
{
    /// <summary>
    /// SM2加密
    /// </summary>
    public class SM2Utils
    {
        /// <summary>
        /// 用公钥（十六进制，未压缩点 04||X||Y）SM2加密UTF-8文本，返回十六进制密文 C1C2C3
        /// </summary>
        public static string EncryptNew(string data, string publicKey)
        {
            X9ECParameters curve = GMNamedCurves.GetByName("sm2p256v1");
            ECDomainParameters domain = new ECDomainParameters(curve.Curve, curve.G, curve.N, curve.H);
            ECPublicKeyParameters key = new ECPublicKeyParameters(curve.Curve.DecodePoint(Hex.Decode(publicKey)), domain);
            SM2Engine engine = new SM2Engine();
            engine.Init(true, new ParametersWithRandom(key, new SecureRandom()));
            byte[] input = Encoding.UTF8.GetBytes(data);
            return Hex.ToHexString(engine.ProcessBlock(input, 0, input.Length));
        }
    }
}
