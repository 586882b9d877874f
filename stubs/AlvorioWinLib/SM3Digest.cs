// Stand-in for AlvorioWinLib.Common.GMCryptoUti.SM3Digest (outside library, not in this source):
// the SM3 hash of BouncyCastle under the name the callers use.
namespace AlvorioWinLib.Common.GMCryptoUti
{
    /// <summary>
    /// SM3摘要
    /// </summary>
    public class SM3Digest : Org.BouncyCastle.Crypto.Digests.SM3Digest
    {
    }
}
