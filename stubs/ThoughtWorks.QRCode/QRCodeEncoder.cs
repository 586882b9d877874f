// Stand-in for ThoughtWorks.QRCode.Codec.QRCodeEncoder (outside library, not in this source):
// the members the callers use, the encoding handed on to QRCoder.
using System;
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    /// <summary>
    /// QR码生成
    /// </summary>
    public class QRCodeEncoder
    {
        /// <summary>
        /// 编码方式
        /// </summary>
        public enum ENCODE_MODE
        {
            BYTE
        }

        /// <summary>
        /// 纠错级别
        /// </summary>
        public enum ERROR_CORRECTION
        {
            M
        }

        public ENCODE_MODE QRCodeEncodeMode { get; set; }

        /// <summary>
        /// 每个模块的像素数
        /// </summary>
        public int QRCodeScale { get; set; } = 4;

        /// <summary>
        /// 版本，0为按内容自动选择
        /// </summary>
        public int QRCodeVersion { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        /// <summary>
        /// 生成QR码图片（字节模式按UTF-8编码）
        /// </summary>
        public Bitmap Encode(string content)
        {
            QRCodeGenerator.ECCLevel level = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), QRCodeErrorCorrect.ToString());
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, level, QRCodeEncodeMode == ENCODE_MODE.BYTE, false, QRCodeGenerator.EciMode.Default, QRCodeVersion == 0 ? -1 : QRCodeVersion))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(QRCodeScale);
            }
        }
    }
}
