/*
 * Converts data to and from Base64 text, either in memory with char and byte arrays or through
 * files and streams. Every coder fills the shared static lookup dictionary before it decodes
 * anything, and every decoder first drops control characters 0 to 31 from its input. The file
 * coders do their setup work in the constructor: they open any path-given streams, measure sizes
 * and, when decoding, write a filtered scratch copy. A later Encode or Decode call does the
 * conversion and then cleans up. It closes path-opened streams, restores the positions of streams
 * the caller supplied and deletes its temporary files, so each file coder serves one call.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace ElnoLia
{
    /// <summary>
    /// Holds only static tables, static helpers and nested coder types; the protected constructor
    /// means it is only ever used as a base class.
    /// </summary>
    public abstract class Base64Encoding
    {
        #region Static Members

        #region Fields

        /// <summary>
        /// Base64编码表.
        /// </summary>
        private static readonly char[] m_Base64Table =
        {
            'A',
            'B',
            'C',
            'D',
            'E',
            'F',
            'G',
            'H',
            'I',
            'J',
            'K',
            'L',
            'M',
            'N',
            'O',
            'P',
            'Q',
            'R',
            'S',
            'T',
            'U',
            'V',
            'W',
            'X',
            'Y',
            'Z',
            'a',
            'b',
            'c',
            'd',
            'e',
            'f',
            'g',
            'h',
            'i',
            'j',
            'k',
            'l',
            'm',
            'n',
            'o',
            'p',
            'q',
            'r',
            's',
            't',
            'u',
            'v',
            'w',
            'x',
            'y',
            'z',
            '0',
            '1',
            '2',
            '3',
            '4',
            '5',
            '6',
            '7',
            '8',
            '9',
            '+',
            '/'
        };

        /// <summary>
        /// 编码和解码前需要过滤掉的字符表(控制字符,含回车换行).
        /// </summary>
        private static readonly char[] m_Base64DecodeTable =
        {
            (char)0, (char)1, (char)2, (char)3, (char)4, (char)5, (char)6, (char)7, (char)8, (char)9, (char)10,
            (char)11, (char)12, (char)13, (char)14, (char)15, (char)16, (char)17, (char)18, (char)19, (char)20,
            (char)21, (char)22, (char)23, (char)24, (char)25, (char)26, (char)27, (char)28, (char)29, (char)30,
            (char)31
        };

        /// <summary>
        /// Base64反向解码表.
        /// </summary>
        private static readonly Dictionary<char, int> m_CharacterToIndexDictionary = new Dictionary<char, int>();

        #endregion

        #region Uitilities

        /// <summary>
        /// 初始化 m_CharacterToIndexDictionary 的内容Y.
        /// </summary>
        private static void InitializeBase64DeCodeTable()
        {
            // Fills the lookup only while it is empty, because every coder calls this and a second
            // Add of the same key would throw; without it ConvertFromBase64Char would map every
            // character to 0.
            if (m_CharacterToIndexDictionary.Count < 1)
            {
                // Each table index becomes the value for its character, so 'A' maps to 0, 'a' to
                // 26, '0' to 52 and '/' to 63.
                for (int i = 0; i < m_Base64Table.Length; i++)
                {
                    m_CharacterToIndexDictionary.Add(m_Base64Table[i], i);
                }
            }
        }

        /// <summary>
        /// 去掉字符数组中需要过滤的字符Y.
        /// </summary>
        /// <param name="input">原字符数组.</param>
        /// <returns>过滤后的字符数组Y.</returns>
        private static char[] RemoveIgnoredChars(char[] input)
        {
            // Makes two passes, first counting the kept characters so the result array has the
            // exact size, then copying them in order; an empty input gives an empty array.
            int count = 0;
            for (int i = 0; i < input.Length; i++)
            {
                // Array.IndexOf returns -1 when the character is not among the control characters
                // 0 to 31, so tabs, CR and LF are dropped and everything else is kept.
                if (Array.IndexOf(m_Base64DecodeTable, input[i]) < 0)
                {
                    count++;
                }
            }

            char[] result = new char[count];
            int j = 0;
            for (int i = 0; i < input.Length; i++)
            {
                if (Array.IndexOf(m_Base64DecodeTable, input[i]) < 0)
                {
                    result[j] = input[i];
                    j++;
                }
            }
            return result;
        }

        /// <summary>
        /// 将源流中不需要过滤的字节复制到目标流Y.
        /// </summary>
        /// <param name="source">源流.</param>
        /// <param name="target">目标流.</param>
        private static void CopyWithoutIgnoredChars(Stream source, Stream target)
        {
            // Works one byte at a time; each byte is cast to char, so only byte values 0 to 31 are
            // filtered out.
            byte[] buffer = new byte[1];
            // Both streams are rewound, so the whole source is copied from its start and the
            // target is written from its beginning whatever the caller left.
            source.Position = 0;
            target.Position = 0;
            while (source.Read(buffer, 0, 1) > 0)
            {
                if (Array.IndexOf(m_Base64DecodeTable, (char)buffer[0]) < 0)
                {
                    target.Write(buffer, 0, 1);
                }
            }
        }

        /// <summary>
        /// 从编码表里面,找到字符所在表里的位置Y.
        /// </summary>
        /// <param name="b">要在Base64编码表中特定位置的字符.</param>
        /// <returns>放回该字符在Base表里面的位置Y.</returns>
        private static char ConvertToBase64Char(byte b)
        {
            // A byte can never be negative, so only values above 63 reach the space fallback; the
            // encoders always pass 6-bit values, 0 to 63.
            if (b < 0 || b > 63)
            {
                return ' ';
            }
            return m_Base64Table[b];
        }

        /// <summary>
        /// 从解码表找到字符所在的位置Y.
        /// </summary>
        /// <param name="c">在base64解码表中,要查询位置的字符.</param>
        /// <returns>该字符在解码表中的位置Y.</returns>
        private static byte ConvertFromBase64Char(char c)
        {
            // Padding '=' decodes to zero bits, and the decoders trim the bytes built from them
            // afterwards.
            if (c == '=')
            {
                return 0;
            }
            // Characters outside the alphabet also decode as 0 instead of throwing, so malformed
            // input still yields output.
            if (!m_CharacterToIndexDictionary.ContainsKey(c))
            {
                return 0;
            }
            return (byte)m_CharacterToIndexDictionary[c];
        }
        #endregion

        #endregion

        #region Protected Constructors

        //此处必须声明为Protected的构造方法,因为该类只能被继承,不能被实例化.
        protected Base64Encoding()
        {
        }

        #endregion

        #region Nested Types

        //显示定义Memory的Base64编码和解码类
        public abstract class MemoryEncoding
        {
            /// <summary>
            /// Protected so the wrapper is never instantiated; only its nested encoder and decoder
            /// are used.
            /// </summary>
            protected MemoryEncoding()
            {
            }

            //Memory 内存的编码类.
            public class MemoryBase64Encoder
            {
                #region Instance Fields

                /// <summary>
                /// Holds the caller's array itself, not a copy, so Encode reads whatever that array
                /// contains at the time it runs.
                /// </summary>
                private byte[] m_DataBytes;

                /// <summary>
                /// Number of input bytes before padding.
                /// </summary>
                private int m_DataLength;

                /// <summary>
                /// Despite its name this is the byte count after zero padding to a multiple of 3,
                /// not a character count.
                /// </summary>
                private int m_EncodedCharLength;

                /// <summary>
                /// Number of 3-byte groups, each of which becomes 4 output characters.
                /// </summary>
                private int m_EncodedDataLength;

                /// <summary>
                /// Number of zero bytes added to reach a multiple of 3: 0, 1 or 2.
                /// </summary>
                private int m_ExtraDataLength;

                #endregion

                #region Instance Constructors

                /// <summary>
                /// Strips control characters from the text and then turns it into bytes with
                /// Encoding.Default, so line breaks in the text are not encoded.
                /// </summary>
                public MemoryBase64Encoder(string input)
                {
                    this.Init(Encoding.Default.GetBytes(RemoveIgnoredChars(input.ToCharArray())));
                }

                /// <summary>
                /// Encodes the bytes exactly as given, without any filtering.
                /// </summary>
                public MemoryBase64Encoder(byte[] input)
                {
                    this.Init(input);
                }

                #endregion

                #region Instance Methods

                /// <summary>
                /// Example: 4 input bytes give 4 % 3 = 1, so 2 groups, 2 extra bytes, 6 padded
                /// bytes and 8 output characters.
                /// </summary>
                private void Init(byte[] data)
                {
                    // Only the decoders read this lookup; the encoder fills it as well.
                    InitializeBase64DeCodeTable();
                    this.m_DataLength = data.Length;
                    if (this.m_DataLength % 3 == 0)
                    {
                        this.m_ExtraDataLength = 0;
                        this.m_EncodedDataLength = this.m_DataLength / 3;
                    }
                    else
                    {
                        this.m_EncodedDataLength = (this.m_DataLength / 3) + 1;
                        this.m_ExtraDataLength = 3 - this.m_DataLength % 3;
                    }
                    this.m_EncodedCharLength = this.m_DataLength + this.m_ExtraDataLength;
                    this.m_DataBytes = data;
                }

                public char[] Encode()
                {
                    // Four characters per group; for 4 input bytes that is 8.
                    char[] encodedArray = new char[this.m_EncodedDataLength * 4];
                    byte[] dataArray = this.m_DataBytes;
                    // Copies into a zero-filled array of the padded size only when padding is
                    // needed, so reading past the real data in the loop yields zero bits.
                    if (this.m_DataLength != this.m_EncodedCharLength)
                    {
                        dataArray = new byte[this.m_EncodedCharLength];
                        this.m_DataBytes.CopyTo(dataArray, 0);
                    }

                    for (int i = 0; i < this.m_EncodedDataLength; i++)
                    {
                        // Splits three bytes into four 6-bit values: "Man" is 77, 97, 110, which
                        // gives 19, 22, 5, 46 and so "TWFu".
                        byte a = dataArray[i * 3];
                        byte b = dataArray[(i * 3) + 1];
                        byte c = dataArray[(i * 3) + 2];
                        byte d = (byte)((a & 0xFC) >> 2);
                        byte e = (byte)(((a & 0x03) << 4) + ((b & 0xF0) >> 4));
                        byte f = (byte)(((b & 0x0F) << 2) + ((c & 0xC0) >> 6));
                        byte g = (byte)(c & 0x3F);
                        encodedArray[(i * 4)] = ConvertToBase64Char(d);
                        encodedArray[(i * 4) + 1] = ConvertToBase64Char(e);
                        encodedArray[(i * 4) + 2] = ConvertToBase64Char(f);
                        encodedArray[(i * 4) + 3] = ConvertToBase64Char(g);
                    }
                    // Overwrites the last one or two characters with '=', one for each zero byte
                    // added; those characters came only from padding bits.
                    for (int i = 0; i < this.m_EncodedCharLength - this.m_DataLength; i++)
                    {
                        encodedArray[(this.m_EncodedDataLength * 4) - 1 - i] = '=';
                    }
                    return encodedArray;
                }

                #endregion
            }

            //Memory里面解码的类.
            public class MemoryBase64Decoder
            {
                #region Instance Fields

                /// <summary>
                /// Input after control characters were removed.
                /// </summary>
                private char[] m_EncodedCharArray;

                /// <summary>
                /// Length of the filtered input.
                /// </summary>
                private int m_Length;

                /// <summary>
                /// Number of full 4-character groups; any trailing characters beyond a multiple of
                /// 4 are never decoded.
                /// </summary>
                private int m_Count;

                /// <summary>
                /// Bytes produced before trimming, 3 per group.
                /// </summary>
                private int m_TotalCount;

                /// <summary>
                /// Byte count left after the padding bytes are cut off; it is set only when padding
                /// is present.
                /// </summary>
                private int m_DecodedLength;

                /// <summary>
                /// How many of the last two characters are '=', so 0, 1 or 2.
                /// </summary>
                private int m_PaddingCount;

                #endregion

                #region Instance Constructors

                /// <summary>
                /// Takes the text as it is and leaves control character removal to Init.
                /// </summary>
                public MemoryBase64Decoder(string input)
                {
                    this.Init(input.ToCharArray());
                }

                public MemoryBase64Decoder(char[] input)
                {
                    this.Init(input);
                }

                #endregion

                #region Instance Methods

                /// <summary>
                /// Fills the lookup, filters the input and counts groups before the padding is
                /// checked, because SetPaddingCount reads the filtered array's end.
                /// </summary>
                private void Init(char[] data)
                {
                    InitializeBase64DeCodeTable();
                    data = RemoveIgnoredChars(data);
                    this.m_EncodedCharArray = data;
                    this.m_Length = this.m_EncodedCharArray.Length;
                    this.m_Count = this.m_Length / 4;
                    this.SetPaddingCount();
                }

                /// <summary>
                /// Needs at least two filtered characters, since it reads the last two positions;
                /// an empty or one-character input gives a negative index and throws
                /// IndexOutOfRangeException.
                /// </summary>
                private void SetPaddingCount()
                {
                    int lenOfCharArray = 0;
                    this.m_PaddingCount = 0;

                    while (lenOfCharArray < 2)
                    {
                        // Checks the last and then the second last character independently, so
                        // "TWE=" counts 1 and "TQ==" counts 2.
                        if (this.m_EncodedCharArray[this.m_Length - lenOfCharArray - 1] == '=')
                        {
                            this.m_PaddingCount++;
                        }
                        lenOfCharArray++;
                    }
                    // Example: 8 characters form 2 groups, which gives 6 bytes before trimming.
                    this.m_TotalCount = this.m_Count * 3;
                }

                /// <summary>
                /// 解码Memory进行解码Y.
                /// </summary>
                /// <returns>放回解码后的字节数组Y.</returns>
                public byte[] Decode()
                {
                    // Reverses the encoder's bit split, building 3 bytes from each group of four
                    // 6-bit values.
                    byte firstB, secondB, thirdB, fourthB;
                    byte[] decodedArray = new byte[this.m_TotalCount];
                    int i;
                    for (i = 0; i < this.m_Count; i++)
                    {
                        firstB = ConvertFromBase64Char(this.m_EncodedCharArray[i * 4]);
                        secondB = ConvertFromBase64Char(this.m_EncodedCharArray[(i * 4) + 1]);
                        thirdB = ConvertFromBase64Char(this.m_EncodedCharArray[(i * 4) + 2]);
                        fourthB = ConvertFromBase64Char(this.m_EncodedCharArray[(i * 4) + 3]);
                        // For "TWFu", which is 19, 22, 5, 46: (19 << 2) ^ 1 = 77, (22 << 4) ^ 1
                        // truncated to a byte is 97, and (5 << 6) ^ 46 truncated is 110, giving
                        // "Man". The XOR works like OR here because the bits do not overlap once
                        // the result is cut to a byte.
                        decodedArray[i * 3] = (byte)((firstB << 2) ^ ((secondB & 0x30) >> 4));
                        decodedArray[(i * 3) + 1] = (byte)((secondB << 4) ^ ((thirdB & 0x3c) >> 2));
                        decodedArray[(i * 3) + 2] = (byte)((thirdB << 6) ^ fourthB);
                    }

                    //解码后去掉填充部分的长度
                    if (this.m_PaddingCount > 0)
                    {
                        // Each '=' stands for one zero byte the encoder added, so that many bytes
                        // are removed from the end; "TWE=" decodes to 3 bytes and keeps 2.
                        this.m_DecodedLength = this.m_TotalCount - this.m_PaddingCount;
                        byte[] trimmedArray = new byte[this.m_DecodedLength];
                        for (i = 0; i < this.m_DecodedLength; i++)
                        {
                            trimmedArray[i] = decodedArray[i];
                        }
                        return trimmedArray;
                    }

                    return decodedArray;
                }

                #endregion
            }

        }

        //Files的Base64编码和解码的类
        public abstract class FilesEncoding
        {
            /// <summary>
            /// Protected so the wrapper is never instantiated; only its nested file coders are
            /// used.
            /// </summary>
            protected FilesEncoding()
            {
            }

            //Files编码类
            public class FilesBase64Encoder
            {
                #region Instance Fields

                /// <summary>
                /// Source position to restore after Encode when the caller supplied the stream; -1
                /// when the encoder opened it from a path.
                /// </summary>
                private long m_InitInPosition;

                /// <summary>
                /// Target position to restore after Encode when the caller supplied the stream; -1
                /// when the encoder opened it from a path.
                /// </summary>
                private long m_InitOutPosition;

                /// <summary>
                /// Opened by RemainValueStream when a path is given, otherwise supplied by the
                /// caller.
                /// </summary>
                private FileStream m_SourceInputStream;
                private FileStream m_TargetOutputStream;

                /// <summary>
                /// An empty path means the matching stream belongs to the caller; a non-empty one
                /// means it is opened in RemainValueStream and closed in Encode.
                /// </summary>
                private string m_InitInputFilePath;
                private string m_TargetOutputFilePath;

                /// <summary>
                /// Scratch file that holds the zero-padded copy of the source, deleted at the end
                /// of Encode.
                /// </summary>
                private string m_TempFilePath;

                /// <summary>
                /// Source length in bytes, taken from the whole stream.
                /// </summary>
                private long m_OriginalDataSize;

                /// <summary>
                /// Source length rounded up to a multiple of 3.
                /// </summary>
                private long m_TotalEncodedDataSize;

                /// <summary>
                /// Number of 3-byte groups, each of which becomes 4 output characters.
                /// </summary>
                private long m_NewEncodedDataSize;
                /// <summary>
                /// Zero bytes needed to reach a multiple of 3: 0, 1 or 2.
                /// </summary>
                private long m_BytesExtraCount;

                #endregion

                #region Instance Constructors

                /// <summary>
                /// 给base64编码传入数据流的构造方法
                /// </summary>
                /// <param name="inputStream">源文件流.</param>
                /// <param name="outputStream">编码后放到的流.</param>
                public FilesBase64Encoder(FileStream inputStream, FileStream outputStream)
                {
                    // The paths are set to empty so that RemainValueStream and Encode treat both
                    // streams as owned by the caller: they are never opened or closed here, only
                    // repositioned (and the target emptied).
                    this.m_InitInputFilePath = string.Empty;
                    // The temp path is built from an empty input path in this case.
                    this.m_TargetOutputFilePath = string.Empty;
                    this.m_SourceInputStream = inputStream;
                    this.m_TargetOutputStream = outputStream;
                    // Scratch path for the zero-padded copy that Encode may create.
                    this.m_TempFilePath = Tools.GetUniqueTempFilePath(this.m_InitInputFilePath, Tools.CommonField.Gg3);
                    // The starting positions are kept so Encode's finally block can put them back.
                    this.m_InitInPosition = this.m_SourceInputStream.Position;
                    this.m_InitOutPosition = this.m_TargetOutputStream.Position;
                    // Encoding always starts from the start of the source and replaces the whole
                    // target, whatever positions the caller left, as FileMode.Create does for a
                    // target path.
                    this.m_SourceInputStream.Seek(0, SeekOrigin.Begin);
                    this.m_TargetOutputStream.SetLength(0);

                    // Measures the source now, so Encode depends on the sizes computed here.
                    this.RemainValueStream();
                }

                /// <summary>
                /// 给base64编码传入文件路径的构造方法
                /// </summary>
                /// <param name="inputFilePath">源文件路径.</param>
                /// <param name="outputFilePath">编码后放到的路径.</param>
                public FilesBase64Encoder(
                        string inputFilePath,
                        string outputFilePath)
                {
                    // -1 marks that no caller position needs restoring, because these streams are
                    // opened and later closed by this encoder.
                    this.m_InitInPosition = -1;
                    this.m_InitOutPosition = -1;
                    this.m_SourceInputStream = null;
                    this.m_TargetOutputStream = null;
                    this.m_InitInputFilePath = inputFilePath;
                    this.m_TargetOutputFilePath = outputFilePath;
                    this.m_TempFilePath = Tools.GetUniqueTempFilePath(this.m_InitInputFilePath, Tools.CommonField.Gg3);

                    // Opens the source and creates or truncates the target file here, so the files
                    // are held open from construction until Encode finishes.
                    this.RemainValueStream();
                }

                #endregion

                #region Instance Methods

                #region  附加属性的方法

                /// <summary>
                /// 算出要加密文件的长度，以及加密后文件编码后字符个数以及额外字符个数Y.
                /// </summary>
                private void RemainValueStream()
                {
                    // Non-empty paths mean the streams are opened here; FileMode.Create makes a
                    // new target file or empties an existing one.
                    InitializeBase64DeCodeTable();

                    bool ChangeFileType = this.m_InitInputFilePath.Length > 0;
                    if (ChangeFileType)
                    {
                        this.m_SourceInputStream = new FileStream(this.m_InitInputFilePath, FileMode.Open);
                    }

                    bool ChangeTargetPath = this.m_TargetOutputFilePath.Length > 0;
                    if (ChangeTargetPath)
                    {
                        this.m_TargetOutputStream = new FileStream(this.m_TargetOutputFilePath, FileMode.Create);
                    }

                    // Example: 10 bytes give 10 % 3 = 1, so 2 extra bytes, 4 groups and a padded
                    // size of 12.
                    this.m_OriginalDataSize = this.m_SourceInputStream.Length;

                    if (this.m_OriginalDataSize % 3 == 0)
                    {
                        this.m_BytesExtraCount = 0;
                        this.m_NewEncodedDataSize = this.m_OriginalDataSize / 3;
                    }
                    else
                    {
                        this.m_BytesExtraCount = 3 - (this.m_OriginalDataSize % 3);
                        this.m_NewEncodedDataSize = (this.m_OriginalDataSize + this.m_BytesExtraCount) / 3;
                    }
                    this.m_TotalEncodedDataSize = this.m_OriginalDataSize + this.m_BytesExtraCount;
                }

                #endregion

                #region 编码

                /// <summary>
                /// 对源流进行编码,编码结果写入目标流Y.
                /// </summary>
                public void Encode()
                {
                    FileStream fsIn = null;

                    try
                    {
                        // When padding is needed, the source is copied to the scratch file with
                        // trailing zero bytes, so every 3-byte read in the loop is full; 10 bytes
                        // become 12.
                        if (this.m_OriginalDataSize != this.m_TotalEncodedDataSize)
                        {
                            //长度不是3的倍数时,先补齐到临时文件中
                            fsIn = new FileStream(this.m_TempFilePath, FileMode.Create);
                            for (long i = 0; i < this.m_TotalEncodedDataSize; i++)
                            {
                                if (i < this.m_OriginalDataSize)
                                {
                                    // Reads from the source's current position, which is 0 for a
                                    // freshly opened file or after the stream constructor's Seek.
                                    fsIn.WriteByte((byte)this.m_SourceInputStream.ReadByte());
                                }
                                else
                                {
                                    fsIn.WriteByte(0);
                                }
                            }
                        }
                        else
                        {
                            // With no padding the source is read directly, so nothing is copied.
                            fsIn = this.m_SourceInputStream;
                        }
                        // The scratch file was just written, so it must be rewound before the
                        // groups are read back.
                        fsIn.Seek(0, SeekOrigin.Begin);
                        byte[] bufForReadBytes = new byte[3];

                        // Uses the same 6-bit split as the in-memory encoder and writes each
                        // alphabet character as one ASCII byte.
                        for (long i = 0; i < this.m_NewEncodedDataSize; i++)
                        {
                            fsIn.Read(bufForReadBytes, 0, bufForReadBytes.Length);

                            byte first = (byte)((bufForReadBytes[0] & 0xFC) >> 2);
                            byte second = (byte)(((bufForReadBytes[0] & 0x03) << 4) + ((bufForReadBytes[1] & 0xF0) >> 4));
                            byte third = (byte)(((bufForReadBytes[1] & 0x0F) << 2) + ((bufForReadBytes[2] & 0xC0) >> 6));
                            byte fourth = (byte)(bufForReadBytes[2] & 0x3F);

                            m_TargetOutputStream.WriteByte((byte)ConvertToBase64Char(first));
                            m_TargetOutputStream.WriteByte((byte)ConvertToBase64Char(second));
                            m_TargetOutputStream.WriteByte((byte)ConvertToBase64Char(third));
                            m_TargetOutputStream.WriteByte((byte)ConvertToBase64Char(fourth));
                        }

                        // 61 is the ASCII code of '=', which overwrites the last one or two
                        // characters that came only from padding bits; the target was emptied
                        // beforehand, so its Length is the end of the encoded text.
                        if (this.m_BytesExtraCount == 1)
                        {
                            m_TargetOutputStream.Seek(m_TargetOutputStream.Length - 1, SeekOrigin.Begin);
                            m_TargetOutputStream.Write(new byte[] { 61 }, 0, 1);
                        }
                        else if (this.m_BytesExtraCount == 2)
                        {
                            m_TargetOutputStream.Seek(m_TargetOutputStream.Length - 1, SeekOrigin.Begin);
                            m_TargetOutputStream.Write(new byte[] { 61 }, 0, 1);
                            m_TargetOutputStream.Seek(m_TargetOutputStream.Length - 2, SeekOrigin.Begin);
                            m_TargetOutputStream.Write(new byte[] { 61 }, 0, 1);
                        }
                    }
                    finally
                    {
                        // Streams opened from paths are closed; streams the caller supplied stay
                        // open and get their original positions back.
                        bool ChangeFileType = this.m_InitInputFilePath.Length > 0;
                        if (ChangeFileType)
                        {
                            if (this.m_SourceInputStream != null)
                            {
                                //关闭流
                                this.m_SourceInputStream.Close();
                            }
                        }
                        else
                        {
                            //回到了原来的位置
                            this.m_SourceInputStream.Position = m_InitInPosition;
                        }

                        bool ChangeFileNameType = this.m_TargetOutputFilePath.Length > 0;
                        if (ChangeFileNameType)
                        {
                            if (this.m_TargetOutputStream != null)
                            {
                                //关闭流
                                this.m_TargetOutputStream.Close();
                            }
                        }
                        else
                        {
                            this.m_TargetOutputStream.Position = m_InitOutPosition;
                        }
                        // fsIn is the caller's or path-opened source when no padding was needed,
                        // so it is closed here only when it is the scratch file, which avoids
                        // closing the source a second time.
                        if (fsIn != null && fsIn != m_SourceInputStream)
                        {
                            //关闭流
                            fsIn.Close();
                        }
                        // The scratch file is removed even when encoding throws.
                        if (File.Exists(this.m_TempFilePath))
                        {
                            File.Delete(this.m_TempFilePath);
                        }
                    }

                }

                #endregion

                #endregion
            }

            //Files解码的类
            public class FilesBase64Decoder
            {
                #region Instance Fields

                /// <summary>
                /// Source position to restore after Decode when the caller supplied the stream; -1
                /// otherwise.
                /// </summary>
                private long m_InitInPosition;

                /// <summary>
                /// Target position to restore after Decode when the caller supplied the stream; -1
                /// otherwise.
                /// </summary>
                private long m_InitOutPosition;

                /// <summary>
                /// An empty path means the caller owns the matching stream; a non-empty one means
                /// it is opened in RemainValueStream and closed by Decode.
                /// </summary>
                private string m_InitInputFilePath;

                private string m_TargetOutputFilePath;

                /// <summary>
                /// Holds the filtered Base64 text written by RemainValueStream; Decode later reuses
                /// it for the raw decoded bytes.
                /// </summary>
                private string m_TempFilePath;

                /// <summary>
                /// Holds one 6-bit index byte for each filtered character.
                /// </summary>
                private string m_DecodeTempFilePath;

                private FileStream m_SourceInputStream;

                private FileStream m_TargetOutputStream;

                /// <summary>
                /// Count of filtered Base64 characters.
                /// </summary>
                private long m_OriginalDataSize;

                /// <summary>
                /// Bytes produced before trimming, 3 for each 4-character group.
                /// </summary>
                private long m_TotalDecodedDataSize;

                /// <summary>
                /// Byte count written to the target when padding is present.
                /// </summary>
                private long m_DecodedDataSize;

                /// <summary>
                /// Number of full 4-character groups; leftover characters are ignored.
                /// </summary>
                private long m_NewEncodedDataSize;

                /// <summary>
                /// Number of '=' among the last two filtered characters.
                /// </summary>
                private long m_PaddingCount;

                #endregion

                #region Instance Constructors

                /// <summary>
                /// Builds both scratch paths before RemainValueStream, because it writes the
                /// filtered copy to the first one.
                /// </summary>
                public FilesBase64Decoder(string inputFilePath, string outputFilePath)
                {
                    this.InitialDecoderStatus();
                    this.m_InitInputFilePath = inputFilePath;
                    this.m_TargetOutputFilePath = outputFilePath;
                    this.m_TempFilePath = Tools.GetUniqueTempFilePath(this.m_InitInputFilePath, Tools.CommonField.Gg3);
                    this.m_DecodeTempFilePath = Tools.GetUniqueTempFilePath(this.m_InitInputFilePath, Tools.CommonField.Gg3);

                    this.RemainValueStream();
                }

                /// <summary>
                /// Positions are saved before the source is rewound so Decode can restore them;
                /// RemainValueStream then copies the source from its start.
                /// </summary>
                public FilesBase64Decoder(FileStream inputStream, FileStream outputStream)
                {
                    this.InitialDecoderStatus();
                    this.m_SourceInputStream = inputStream;
                    this.m_TargetOutputStream = outputStream;
                    this.m_TempFilePath = Tools.GetUniqueTempFilePath(this.m_InitInputFilePath, Tools.CommonField.Gg3);
                    this.m_DecodeTempFilePath = Tools.GetUniqueTempFilePath(this.m_InitInputFilePath, Tools.CommonField.Gg3);
                    this.m_InitInPosition = this.m_SourceInputStream.Position;
                    this.m_InitOutPosition = this.m_TargetOutputStream.Position;

                    this.m_SourceInputStream.Seek(0, SeekOrigin.Begin);
                    // The decoded bytes replace the whole target, as with a target path.
                    this.m_TargetOutputStream.SetLength(0);

                    this.RemainValueStream();
                }

                /// <summary>
                /// Leaves paths empty and streams null; only Decode_String supplies what
                /// RemainValueStream and Decode need.
                /// </summary>
                public FilesBase64Decoder()
                {
                    this.InitialDecoderStatus();
                }

                /// <summary>
                /// Decode_String 的摘要说明.
                /// </summary>
                /// <param name="InputString">需要解密的字符.</param>
                /// <returns>返回存放解密结果的文件路径.</returns>
                public string Decode_String(string InputString)
                {
                    // Writes the text with File.WriteAllText (UTF-8) to a scratch file, decodes
                    // that file into a second scratch file, deletes the first and returns the
                    // second's path; nothing here deletes the returned file.
                    string decodedResult;
                    string sTempFile = Tools.GetUniqueTempFilePath(this.m_InitInputFilePath, Tools.CommonField.Gg3);
                    string tempFile = Tools.GetUniqueTempFilePath(this.m_InitInputFilePath, Tools.CommonField.Gg3);
                    File.WriteAllText(sTempFile, InputString);
                    // Setting the input path makes RemainValueStream open the file and Decode
                    // close it, so it is no longer open when it is deleted below.
                    this.m_InitInputFilePath = sTempFile;
                    this.m_TargetOutputFilePath = tempFile;
                    this.m_TempFilePath = Tools.GetUniqueTempFilePath(this.m_InitInputFilePath, Tools.CommonField.Gg3);
                    this.m_DecodeTempFilePath = Tools.GetUniqueTempFilePath(this.m_InitInputFilePath, Tools.CommonField.Gg3);
                    // Must run before Decode, because it writes the filtered temp file and the
                    // sizes that Decode reads.
                    this.RemainValueStream();
                    this.Decode();
                    if (File.Exists(this.m_InitInputFilePath))
                    {
                        File.Delete(this.m_InitInputFilePath);
                    }
                    // Returns an empty string when no target path is set, otherwise the path of
                    // the file holding the decoded bytes.
                    if (this.m_TargetOutputFilePath.Length == 0)
                    {
                        decodedResult = "";
                    }
                    else
                    {
                        decodedResult = this.m_TargetOutputFilePath;
                    }
                    return decodedResult;
                }

                #endregion

                #region Instance Methods

                #region 初始化
                /// <summary>
                /// 初始化必要参数
                /// </summary>
                private void InitialDecoderStatus()
                {
                    // -1 positions and empty paths mark that no stream is caller-owned and no file
                    // is to be opened until something sets them.
                    this.m_InitInPosition = -1;
                    this.m_InitOutPosition = -1;
                    this.m_InitInputFilePath = string.Empty;
                    this.m_TargetOutputFilePath = string.Empty;
                    this.m_TempFilePath = string.Empty;
                    this.m_DecodeTempFilePath = string.Empty;
                    this.m_SourceInputStream = null;
                    this.m_TargetOutputStream = null;
                }

                private void RemainValueStream()
                {
                    // The lookup must be filled before Decode calls ConvertFromBase64Char.
                    InitializeBase64DeCodeTable();

                    bool changeFileType = this.m_InitInputFilePath.Length > 0;
                    if (changeFileType)
                    {
                        this.m_SourceInputStream = new FileStream(this.m_InitInputFilePath, FileMode.Open);
                    }

                    bool changeTargetPath = this.m_TargetOutputFilePath.Length > 0;
                    if (changeTargetPath)
                    {
                        this.m_TargetOutputStream = new FileStream(this.m_TargetOutputFilePath, FileMode.Create);
                    }

                    // The filtered copy is written to a file so that its length and its last two
                    // bytes can be read exactly.
                    FileStream fsTemp = null;
                    try
                    {
                        //过滤后的内容先写入临时文件
                        fsTemp = new FileStream(this.m_TempFilePath, FileMode.Create);
                        // Rewinds both streams, so the whole source is filtered whatever its
                        // starting position.
                        CopyWithoutIgnoredChars(this.m_SourceInputStream, fsTemp);

                        long paddingCount = 0;
                        this.m_OriginalDataSize = fsTemp.Length;
                        byte[] tempLastEights = new byte[1];

                        //计算最后两个字符中'='的个数从而确定实际数据流的大小Y.
                        for (int i = 0; i < 2; i++)
                        {
                            // Checks the last byte and then the one before it; 61 is the ASCII
                            // code of '='. This needs at least two filtered bytes, or the position
                            // would be negative.
                            fsTemp.Position = this.m_OriginalDataSize - i - 1;
                            fsTemp.Read(tempLastEights, 0, 1);
                            if (tempLastEights[0] == 61)
                            {
                                paddingCount++;
                            }
                        }

                        this.m_PaddingCount = paddingCount;
                        // Example: 8 filtered characters make 2 groups and 6 bytes; with "==" at
                        // the end, Decode writes 4.
                        this.m_NewEncodedDataSize = this.m_OriginalDataSize / 4;
                        this.m_TotalDecodedDataSize = this.m_NewEncodedDataSize * 3;
                    }
                    finally
                    {
                        // The scratch file is closed here and reopened in Decode, which therefore
                        // depends on this method having run first.
                        if (fsTemp != null)
                        {
                            fsTemp.Close();
                        }
                    }
                }

                #endregion

                #region 解码方法

                /// <summary>
                /// 对base64内容进行解码,解码结果写入目标流Y.
                /// </summary>
                public void Decode()
                {
                    FileStream fsTemp = null;
                    FileStream fsDecodeTemp = null;
                    try
                    {
                        // Opens the filtered copy with FileMode.Open, so the file written by
                        // RemainValueStream must still exist.
                        fsTemp = new FileStream(this.m_TempFilePath, FileMode.Open);
                        fsDecodeTemp = new FileStream(this.m_DecodeTempFilePath, FileMode.Create);

                        //先把每个字符转换为它在编码表中的位置
                        byte[] bufForReadChar = new byte[1];
                        fsTemp.Seek(0, SeekOrigin.Begin);
                        for (long i = 0; i < this.m_OriginalDataSize; i++)
                        {
                            fsTemp.Read(bufForReadChar, 0, 1);
                            // Each character is replaced by its 6-bit index; '=' and characters
                            // outside the alphabet become 0.
                            bufForReadChar[0] = ConvertFromBase64Char((char)bufForReadChar[0]);
                            fsDecodeTemp.Write(bufForReadChar, 0, 1);
                        }

                        // The filtered file is closed so the same path can be reopened below with
                        // FileMode.Create, which empties it for reuse as the output of this step.
                        if (fsTemp != null)
                        {
                            fsTemp.Close();
                        }
                        fsDecodeTemp.Seek(0, SeekOrigin.Begin);
                        fsTemp = new FileStream(this.m_TempFilePath, FileMode.Create);

                        //每4个字符合并为3个字节
                        byte[] fourSixthBytes = new byte[4];
                        for (long i = 0; i < this.m_NewEncodedDataSize; i++)
                        {
                            // Each read takes the next four 6-bit values from the index file,
                            // which was rewound just before this loop.
                            fsDecodeTemp.Read(fourSixthBytes, 0, fourSixthBytes.Length);

                            // For "TWE=", which is 19, 22, 4, 0: (19 << 2) + 1 = 77, (6 << 4) + 1
                            // = 97 and 0 + 0 = 0; trimming one padding byte leaves "Ma".
                            byte first = (byte)((fourSixthBytes[0] << 2) + ((fourSixthBytes[1] & 0x30) >> 4));
                            byte second = (byte)(((fourSixthBytes[1] & 0x0F) << 4) + ((fourSixthBytes[2] & 0x3C) >> 2));
                            byte third = (byte)(((fourSixthBytes[2] & 0x03) << 6) + fourSixthBytes[3]);

                            fsTemp.WriteByte(first);
                            fsTemp.WriteByte(second);
                            fsTemp.WriteByte(third);
                        }

                        //去掉填充部分后写入目标流
                        fsTemp.Seek(0, SeekOrigin.Begin);
                        if (this.m_PaddingCount > 0)
                        {
                            // One byte is dropped for each '=', because each '=' marks a zero byte
                            // the encoder added.
                            this.m_DecodedDataSize = this.m_TotalDecodedDataSize - this.m_PaddingCount;
                            for (long i = 0; i < this.m_DecodedDataSize; i++)
                            {
                                this.m_TargetOutputStream.WriteByte((byte)fsTemp.ReadByte());
                            }
                        }
                        else
                        {
                            for (long i = 0; i < this.m_TotalDecodedDataSize; i++)
                            {
                                this.m_TargetOutputStream.WriteByte((byte)fsTemp.ReadByte());
                            }
                        }
                    }
                    finally
                    {
                        // Streams opened from paths are closed, which in the Decode_String flow
                        // lets its input file be deleted afterwards; caller streams get their
                        // saved positions back.
                        bool changeFileType = this.m_InitInputFilePath.Length > 0;
                        if (changeFileType)
                        {
                            if (this.m_SourceInputStream != null)
                            {
                                //关闭流
                                this.m_SourceInputStream.Close();
                            }
                        }
                        else
                        {
                            this.m_SourceInputStream.Position = this.m_InitInPosition;
                        }

                        bool changeFileName = this.m_TargetOutputFilePath.Length > 0;
                        if (changeFileName)
                        {
                            if (this.m_TargetOutputStream != null)
                            {
                                //关闭流
                                this.m_TargetOutputStream.Close();
                            }
                        }
                        else
                        {
                            this.m_TargetOutputStream.Position = this.m_InitOutPosition;
                        }
                        if (fsTemp != null)
                        {
                            fsTemp.Close();
                        }
                        if (fsDecodeTemp != null)
                        {
                            fsDecodeTemp.Close();
                        }
                        // Both scratch files are removed even when decoding throws.
                        if (File.Exists(this.m_TempFilePath))
                        {
                            File.Delete(this.m_TempFilePath);
                        }
                        if (File.Exists(this.m_DecodeTempFilePath))
                        {
                            File.Delete(this.m_DecodeTempFilePath);
                        }
                    }
                }
                #endregion
                #endregion
            }
        }
        #endregion
    }
}
