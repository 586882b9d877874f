/*
 * Encrypts and decrypts strings with the SM4 block cipher in ECB or CBC mode, using the SM4 and
 * SM4_Context types and BouncyCastle's hex and Base64 encoders. The key and IV are held as
 * strings. With hexString set, ECB treats the key as hex, while CBC replaces the key and IV with
 * their MD5 digests so any string yields 16 bytes. CBC encryption Base64-encodes the UTF-8
 * plaintext before enciphering and hex-encodes the result, and Decrypt_CBC reverses both. So only
 * output of Encrypt_CBC with the same key, IV and flag round-trips.
 */
using System;
using System.Text;

namespace BrasaVo.Util
{
    /*
    * 国密SM4加密算法环境
    */
    public class SM4Utils
    {
        public string secretKey = "";
        public string iv = "";
        public bool hexString = false;

        /// <summary>
        /// Used for the key and IV when hexString is off, for ECB plaintext, and to turn hex output
        /// into a string.
        /// </summary>
        public System.Text.Encoding encoding = Encoding.Default;

        public SM4Utils()
        {
        }

        public SM4Utils(string secretKey, string iv, bool hexString)
        {
            this.secretKey = secretKey;
            this.iv = iv;
            this.hexString = hexString;

        }

        public SM4Utils(string secretKey, string iv, bool hexString, System.Text.Encoding encoding)
        {
            this.secretKey = secretKey;
            this.iv = iv;
            this.hexString = hexString;
            // A null encoding keeps the default rather than replacing it.
            if (encoding != null)
            {
                this.encoding = encoding;
            }

        }

        public string Encrypt_ECB(string plainText)
        {
            SM4_Context ctx = new SM4_Context();
            ctx.isPadding = true;
            ctx.mode = SM4.SM4_ENCRYPT;

            byte[] keyBytes;
            if (hexString)
            {
                // In hex mode the ECB key string must itself be hexadecimal; 32 hex digits give
                // the 16-byte SM4 key.
                keyBytes = Org.BouncyCastle.Utilities.Encoders.Hex.Decode(secretKey);
            }
            else
            {
                keyBytes = encoding.GetBytes(secretKey);
            }

            SM4 sm4 = new SM4();
            sm4.sm4_setkey_enc(ctx, keyBytes);
            byte[] encrypted = sm4.sm4_crypt_ecb(ctx, encoding.GetBytes(plainText));
            // Ciphertext is returned as a hex string, two characters per byte.
            string cipherText = encoding.GetString(Org.BouncyCastle.Utilities.Encoders.Hex.Encode(encrypted));
            return cipherText;
        }

        public string Decrypt_ECB(string cipherText)
        {
            SM4_Context ctx = new SM4_Context();
            ctx.isPadding = true;
            ctx.mode = SM4.SM4_DECRYPT;

            byte[] keyBytes;
            if (hexString)
            {
                keyBytes = Org.BouncyCastle.Utilities.Encoders.Hex.Decode(secretKey);
            }
            else
            {
                keyBytes = encoding.GetBytes(secretKey);
            }

            SM4 sm4 = new SM4();
            sm4.sm4_setkey_dec(ctx, keyBytes);
            byte[] decrypted = sm4.sm4_crypt_ecb(ctx, (Org.BouncyCastle.Utilities.Encoders.Hex.Decode(cipherText)));
            return encoding.GetString(decrypted);
        }


        public string Encrypt_CBC(string plainText)
        {
            SM4_Context ctx = new SM4_Context();
            ctx.isPadding = true;
            ctx.mode = SM4.SM4_ENCRYPT;

            byte[] keyBytes;
            byte[] ivBytes;
            if (hexString)
            {
                keyBytes = generateKey(secretKey);
                ivBytes = generateIv(iv);
            }
            else
            {
                keyBytes = encoding.GetBytes(secretKey);
                ivBytes = encoding.GetBytes(iv);
            }

            SM4 sm4 = new SM4();
            sm4.sm4_setkey_enc(ctx, keyBytes);
            // The plaintext is Base64-encoded first, so the cipher always sees ASCII bytes
            // whatever the input text.
            byte[] Datas = Org.BouncyCastle.Utilities.Encoders.Base64.Encode(Encoding.UTF8.GetBytes(plainText));

            var  encrypted = sm4.sm4_crypt_cbc(ctx, ivBytes, Datas);
            var cipherText = encoding.GetString(Org.BouncyCastle.Utilities.Encoders.Hex.Encode(encrypted));
            return cipherText;
        }

        public string Decrypt_CBC(string cipherText)
        {
            SM4_Context ctx = new SM4_Context();
            ctx.isPadding = true;
            ctx.mode = SM4.SM4_DECRYPT;

            byte[] keyBytes;
            byte[] ivBytes;
            if (hexString)
            {
                keyBytes = generateKey(secretKey);
                ivBytes = generateIv(iv);
            }
            else
            {
                keyBytes = encoding.GetBytes(secretKey);
                ivBytes = encoding.GetBytes(iv);
            }

            SM4 sm4 = new SM4();
            sm4.sm4_setkey_dec(ctx, keyBytes);
            byte[] decrypted = sm4.sm4_crypt_cbc(ctx, ivBytes, (Org.BouncyCastle.Utilities.Encoders.Hex.Decode(cipherText)));
            // Decryption ends with UTF-8 regardless of the encoding field, matching the UTF-8 used
            // in Encrypt_CBC.
            return Encoding.UTF8.GetString(Org.BouncyCastle.Utilities.Encoders.Base64.Decode(decrypted));
            
        }

        public static byte[] generateKey(string key)
        {
            // MD5 always yields 16 bytes, the SM4 key size, whatever the key's length;
            // upper-casing does not change the decoded bytes.
            key = MD5Utils.MD5Encrypt(key).ToUpper();
            return Org.BouncyCastle.Utilities.Encoders.Hex.Decode(key);
        }

        public static byte[] generateIv(string iv)
        {
            // Uses the same derivation as generateKey, so the IV is also 16 bytes, one SM4 block.
            byte[] of_iv = Org.BouncyCastle.Utilities.Encoders.Hex.Decode(MD5Utils.MD5Encrypt(iv));
            return of_iv;
        }
    }
}
