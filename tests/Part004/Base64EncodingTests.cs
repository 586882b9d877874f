/*
 * Checks the ElnoLia Base64 encoders and decoders against Convert.ToBase64String: first the
 * in-memory byte and string variants, then the file-path and stream variants. Data builds a fixed
 * byte pattern, so every comparison is exact. The file test works in a new temp directory that
 * finally removes. The path returned by Decode_String is deleted on its own because the decoder
 * chooses it, not the test.
 */
using System;
using System.IO;
using System.Text;
using ElnoLia;
using Xunit;

namespace Tests.Part004
{
    public class Base64EncodingTests
    {
        /// <summary>
        /// Byte i is i*7+3 cut to a byte, so values wrap: i=0 gives 3, i=36 gives 255, and i=37
        /// gives 262, which becomes 6.
        /// </summary>
        private static byte[] Data(int length)
        {
            byte[] data = new byte[length];
            for (int i = 0; i < length; i++)
            {
                data[i] = (byte)(i * 7 + 3);
            }
            return data;
        }

        [Fact]
        public void Memory_RoundTrip_MatchesConvert()
        {
            // 300, 301, 302 bytes: no padding, "==", "="
            for (int length = 300; length < 303; length++)
            {
                byte[] data = Data(length);
                // Encode returns a char array, so it is wrapped in a string before it is compared
                // with Convert's output.
                string encoded = new string(new Base64Encoding.MemoryEncoding.MemoryBase64Encoder(data).Encode());
                Assert.Equal(Convert.ToBase64String(data), encoded);
                // Decoding the encoder's own output must return the original bytes, so each length
                // is a full round trip.
                Assert.Equal(data, new Base64Encoding.MemoryEncoding.MemoryBase64Decoder(encoded).Decode());
            }
        }

        [Fact]
        public void Memory_String_EncodesAndDecodesAcrossLineBreaks()
        {
            string text = "招标清单 Bill-of-quantities 2026";
            string encoded = new string(new Base64Encoding.MemoryEncoding.MemoryBase64Encoder(text).Encode());
            // The expected value uses Encoding.Default, so the string constructor must turn text
            // into bytes with that same encoding.
            Assert.Equal(Convert.ToBase64String(Encoding.Default.GetBytes(text)), encoded);

            string wrapped = Convert.ToBase64String(Encoding.Default.GetBytes(text), Base64FormattingOptions.InsertLineBreaks);
            // A short text may get no line break from InsertLineBreaks. The extra CRLF after the
            // tenth character makes sure the decoder meets a break in the middle of the data and
            // skips it.
            wrapped = wrapped.Substring(0, 10) + "\r\n" + wrapped.Substring(10);
            Assert.Equal(text, Encoding.Default.GetString(new Base64Encoding.MemoryEncoding.MemoryBase64Decoder(wrapped).Decode()));
        }

        [Fact]
        public void Files_RoundTrip_MatchesConvert()
        {
            // A GUID in the name gives each run its own directory.
            string dir = Path.Combine(Path.GetTempPath(), "p004_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Declared outside try so that finally can delete the file even after a failed
            // assertion.
            string decodedByString = null;
            try
            {
                byte[] data = Data(1000);
                string src = Path.Combine(dir, "src.bin");
                string b64 = Path.Combine(dir, "src.b64");
                string back = Path.Combine(dir, "back.bin");
                File.WriteAllBytes(src, data);

                new Base64Encoding.FilesEncoding.FilesBase64Encoder(src, b64).Encode();
                // The whole file is compared with Convert's unwrapped form, so the file encoder
                // must write no line breaks.
                Assert.Equal(Convert.ToBase64String(data), File.ReadAllText(b64));

                new Base64Encoding.FilesEncoding.FilesBase64Decoder(b64, back).Decode();
                Assert.Equal(data, File.ReadAllBytes(back));

                // Decode_String takes Base64 text and returns the path of the file it wrote the
                // decoded bytes to.
                decodedByString = new Base64Encoding.FilesEncoding.FilesBase64Decoder().Decode_String(Convert.ToBase64String(data));
                Assert.Equal(data, File.ReadAllBytes(decodedByString));

                // 调用方传入的流里原有更长的内容：结果整个替换它
                File.WriteAllText(b64, new string('x', 3000));
                // Both targets are first filled with 3000 characters, more than the 1336-character
                // encoding of 1000 bytes. FileMode.Open does not truncate, so leftover 'x'
                // characters would fail the asserts unless the coders replace the whole content.
                File.WriteAllText(back, new string('x', 3000));
                using (var input = new FileStream(src, FileMode.Open))
                using (var output = new FileStream(b64, FileMode.Open))
                {
                    // The stream constructors write into streams the test owns; the using blocks
                    // close them before the files are read back.
                    new Base64Encoding.FilesEncoding.FilesBase64Encoder(input, output).Encode();
                }
                Assert.Equal(Convert.ToBase64String(data), File.ReadAllText(b64));
                using (var input = new FileStream(b64, FileMode.Open))
                using (var output = new FileStream(back, FileMode.Open))
                {
                    new Base64Encoding.FilesEncoding.FilesBase64Decoder(input, output).Decode();
                }
                Assert.Equal(data, File.ReadAllBytes(back));
                // 只留下调用方的文件:临时文件都已删掉
                Assert.Equal(3, Directory.GetFiles(dir).Length);
            }
            finally
            {
                // Recursive delete removes the directory together with all the test files.
                Directory.Delete(dir, true);
                if (decodedByString != null)
                {
                    File.Delete(decodedByString);
                }
            }
        }
    }
}
