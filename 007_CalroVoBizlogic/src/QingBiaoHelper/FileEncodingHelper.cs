/*
 * Guesses a file's text encoding from its bytes. The path overload opens the file for shared
 * reading and passes the stream to the stream overload. That overload reads the whole content and
 * first tests it for valid UTF-8, then checks for UTF-16 byte-order marks. Encoding.Default is
 * returned when no test matches, or when the path overload catches and logs an error.
 */
using System;
using System.IO;
using System.Text;
using CalroVo.ZTBIntelligentEvaluation.Common;
 

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    /// <summary>
    /// 判断文件编码类型
    /// </summary>
    public static class FileEncodingHelper
    {
        /// <summary>
        /// 取得二进制文件编码
        /// </summary>
        /// <param name="FILE_NAME">文件的路径</param>
        /// <returns>该文件当前的编码格式</returns>
        public static Encoding GetType(string FILE_NAME)
        {
            // Stays Encoding.Default if opening or detection throws, including the exception
            // IsUTF8Bytes raises for a sequence cut off at the end.
            Encoding r = Encoding.Default;

            try
            {
                FileStream fs = new FileStream(FILE_NAME, FileMode.Open, FileAccess.Read, FileShare.Read);
                 r = GetType(fs);

                fs.Close();
            }
            catch (Exception ex)
            {
                CalroVo.ZTBIntelligentEvaluation.Common.Log.Write2LogFiles(ex.ToString());
            }
            return r;
        }
        /// <summary>  
        /// 通过给定的文件流，判断文件的编码类型  
        /// </summary>  
        /// <param name="fs">文件流</param>  
        /// <returns>文件的编码类型</returns>  
        public static Encoding GetType(FileStream fs)
        {
            /*  
                * EF BB BF       UTF-8   
                * FF FE UTF-16, little endian   
                * FE FF UTF-16, big endian   
                * FF FE 00 00  UTF-32, little endian   
                * 00 00 FE FF  UTF-32, big-endian   
                */

            byte[] Unicode = new byte[] { 0xFF, 0xFE, 0x41 };
            byte[] UnicodeBIG = new byte[] { 0xFE, 0xFF, 0x00 };
            byte[] UTF8 = new byte[] { 0xEF, 0xBB, 0xBF }; //带BOM  

            Encoding reVal = Encoding.Default;

            BinaryReader r = new BinaryReader(fs, System.Text.Encoding.Default);
            int i;
            // A length above int.MaxValue fails to parse and leaves i at 0, so no bytes are read.
            int.TryParse(fs.Length.ToString(), out i);
            byte[] ss = r.ReadBytes(i);
            // UTF-8 is tested before the UTF-16 marks. Pure ASCII content and an empty file also
            // count as UTF-8, and because of the short-circuit an empty array is never indexed.
            if (IsUTF8Bytes(ss) || (ss[0] == 0xEF && ss[1] == 0xBB && ss[2] == 0xBF))
            {
                reVal = Encoding.UTF8;
            }
            else if (ss[0] == 0xFE && ss[1] == 0xFF)
            {
                reVal = Encoding.BigEndianUnicode;
            }
            else if (ss[0] == 0xFF && ss[1] == 0xFE)
            {
                reVal = Encoding.Unicode;
            }
            r.Close();
            return reVal;

        }
        /// <summary>  
        /// 判断是否是不带 BOM 的 UTF8 格式  
        /// </summary>  
        /// <param name="data"></param>  
        /// <returns></returns>  
        private static bool IsUTF8Bytes(byte[] data)
        {
            // A value of 1 means the next byte must start a new character. After a lead byte it
            // holds that character's total length, and each continuation byte lowers it by one.
            int charByteCounter = 1; //计算当前正分析的字符应还有的字节数  
            byte curByte; //当前分析的字节.  
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        //判断当前  
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X  
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此时第一位必须为1  
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }
                    charByteCounter--;
                }
            }
            // If the input ends inside a multi-byte sequence, this throws instead of returning
            // false.
            if (charByteCounter > 1)
            {
                throw new Exception(StringHelper.qZdWvqGMnV(37978));
            }
            return true;
        }
    }
}
