/*
 * Wraps BouncyCastle's SM4Engine for ECB and CBC. The caller fills an SM4_Context through
 * sm4_setkey_enc or sm4_setkey_dec, which set direction and key, then passes it to sm4_crypt_ecb
 * or sm4_crypt_cbc. Both build a fresh cipher on each call and share Crypt, which adds PKCS7
 * padding when isPadding is true and processes the whole input in one DoFinal.
 */
using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace BrasaVo.Util
{
    /// <summary>
    /// SM4加解密环境：方向、是否补位（PKCS7）及密钥
    /// </summary>
    public class SM4_Context
    {
        /// <summary>
        /// Defaults to encrypting with padding; the key stays null until a setkey call.
        /// </summary>
        public int mode = SM4.SM4_ENCRYPT;
        public bool isPadding = true;
        internal byte[] key;
    }

    /// <summary>
    /// 国密SM4分组密码（ECB/CBC），算法由 BouncyCastle 的 SM4Engine 实现
    /// </summary>
    public class SM4
    {
        public const int SM4_ENCRYPT = 1;
        public const int SM4_DECRYPT = 0;

        public void sm4_setkey_enc(SM4_Context ctx, byte[] key)
        {
            ctx.mode = SM4_ENCRYPT;
            ctx.key = key;
        }

        public void sm4_setkey_dec(SM4_Context ctx, byte[] key)
        {
            ctx.mode = SM4_DECRYPT;
            ctx.key = key;
        }

        public byte[] sm4_crypt_ecb(SM4_Context ctx, byte[] input)
        {
            return Crypt(ctx, new SM4Engine(), new KeyParameter(ctx.key), input);
        }

        public byte[] sm4_crypt_cbc(SM4_Context ctx, byte[] iv, byte[] input)
        {
            // ParametersWithIV carries the IV for CBC. SM4 works on 16-byte blocks, so iv must be
            // 16 bytes.
            return Crypt(ctx, new CbcBlockCipher(new SM4Engine()), new ParametersWithIV(new KeyParameter(ctx.key), iv), input);
        }

        private static byte[] Crypt(SM4_Context ctx, IBlockCipher cipher, ICipherParameters parameters, byte[] input)
        {
            BufferedBlockCipher buffered = ctx.isPadding
                ? new PaddedBufferedBlockCipher(cipher, new Pkcs7Padding())
                : new BufferedBlockCipher(cipher);
            // Init's first argument is true for encryption, so any mode other than 1 (SM4_ENCRYPT)
            // decrypts.
            buffered.Init(ctx.mode == SM4_ENCRYPT, parameters);
            // Without padding, the input length must be a multiple of 16 or DoFinal throws. With
            // padding, encrypting 20 bytes yields 32, and decryption strips the pad again.
            return buffered.DoFinal(input);
        }
    }
}
