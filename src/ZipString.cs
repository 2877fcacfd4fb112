/*
 * Turns text into a hex string of GZip-compressed GBK bytes and back. CompressString encodes the
 * text as GBK, gzips it with GZipCompress, then hex-encodes the result with ByteToHexStr.
 * DecompressString reverses this by calling StrToHexByte, then DecompressBytes, then GBK decoding.
 * The other public helpers convert between strings, bytes and hex on their own, and the two
 * pipelines do not use them.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace CyreTro
{
    /// <summary>
    /// 字符串压缩和解压
    /// </summary>
    public class ZipString
    {
        /// <summary>
        /// 使用GZip压缩字符串
        /// </summary>
        /// <param name="str">要压缩的字符串</param>
        /// <returns></returns>
        public static string CompressString(string str)
        {
            // The first dot form is replaced before encoding, so DecompressString returns the
            // second form rather than the original character.
            str = str.Replace("・", "·");
            byte[] bytes = Encoding.GetEncoding("gbk").GetBytes(str);
            // Each compressed byte becomes two uppercase hex digits, so the string is twice the
            // compressed length, beginning with the GZip header "1F8B".
            return ByteToHexStr(GZipCompress(bytes));
        }

        /// <summary>
        /// 使用GZip解压缩
        /// </summary>
        /// <param name="str">要解压缩的字符串</param>
        /// <returns></returns>
        public static string DecompressString(string str)
        {
            byte[] bytes = StrToHexByte(str);
            return Encoding.GetEncoding("gbk").GetString(DecompressBytes(bytes));
        }



        /// <summary>
        /// 使用GZip压缩Byte[]
        /// </summary>
        /// <param name="b">要压缩的Byte[]</param>
        /// <returns>压缩后的Byte[]</returns>
        private static byte[] GZipCompress(byte[] b)
        {
            try
            {
                MemoryStream inputMS = new MemoryStream();
                GZipStream gzipStream;

                byte[] bytesIn;

                // leaveOpen is true so that inputMS stays readable after the GZip stream is
                // closed.
                gzipStream = new GZipStream(inputMS, CompressionMode.Compress, true);
                gzipStream.Write(b, 0, b.Length);
                // Closing flushes the remaining compressed data and the GZip footer into inputMS,
                // so the buffer is complete only after this call.
                gzipStream.Close();

                // The whole memory stream is copied out from position 0, because writing left the
                // position at the end.
                bytesIn = new Byte[inputMS.Length];
                inputMS.Position = 0;
                inputMS.Read(bytesIn, 0, bytesIn.Length);

                inputMS.Close();
                return bytesIn;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 使用GZip解压缩Byte[]
        /// </summary>
        /// <param name="b">要解压的Byte[]</param>
        /// <returns></returns>
        private static byte[] DecompressBytes(byte[] b)
        {
            try
            {
                MemoryStream inputMS = new MemoryStream(b);
                GZipStream gzipStream = null;
                MemoryStream outputMS = null;
                byte[] byteOut = null;
                int thisCount = 0;
                bool isFinished = false;

                // The input stream is left open here and closed explicitly after the read loop.
                gzipStream = new GZipStream(inputMS, CompressionMode.Decompress, true);
                outputMS = new MemoryStream();
                byteOut = new byte[4096];
                while (!isFinished)
                {
                    // Output is read in chunks of up to 4096 bytes, and a return of 0 marks the
                    // end of the decompressed data.
                    thisCount = gzipStream.Read(byteOut, 0, byteOut.Length);
                    if (thisCount <= 0)
                    {
                        isFinished = true;
                    }
                    else
                    {
                        outputMS.Write(byteOut, 0, thisCount);
                    }
                }
                gzipStream.Close();
                inputMS.Close();
                outputMS.Position = 0;
                // ToArray copies the whole stream content whatever the current position is.
                byteOut = outputMS.ToArray();
                outputMS.Close();
                return byteOut;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary> 
        /// Int转换为byte 
        /// </summary> 

        public static int IntToBitConverter(int num)
        {
            byte[] bit = BitConverter.GetBytes(num);
            // The bytes are read back in the same order GetBytes produced them, so the result
            // equals num.
            return BitConverter.ToInt32(bit, 0);
        }


        /// <summary>
        /// 字符串转为16进制字符串
        /// </summary>
        /// <param name="s"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        public static string StringToHexString(string s, Encoding encode, string spanString)
        {
            byte[] b = encode.GetBytes(s);//按照指定编码将string编程字节数组
            string hexResult = string.Empty;
            for (int i = 0; i < b.Length; i++)//逐字节变为16进制字符，以分隔符隔开
            {
                // Convert.ToString with base 16 gives lowercase digits without padding, so 0x0A
                // becomes "a" and 0x41 becomes "41". The separator follows every byte, including
                // the last.
                hexResult += Convert.ToString(b[i], 16) + spanString;
            }

            return hexResult;
        }

        /// <summary>
        /// 16进制转为字符串
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        public static string HexStringToString(string hs, Encoding encode)
        {
            string str = "";
            // Two characters form one byte, with no separators allowed. Integer division drops an
            // odd trailing character, so "41A" yields the single byte 0x41.
            byte[] b = new byte[hs.Length / 2];
            for (int i = 0; i < hs.Length / 2; i++)
            {
                //逐个字符变为16进制字节数据
                str = hs.Substring(i * 2, 2);
                b[i] = Convert.ToByte(str, 16);
            }
            //按照指定编码将字节数组变为字符串
            return encode.GetString(b);
        }


        /// <summary>
        /// 字节数组转16进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ByteToHexStr(byte[] bytes)
        {
            string returnStr = "";
            // A null array gives an empty string instead of an exception.
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    returnStr += bytes[i].ToString("X2");
                }
            }
            return returnStr;
        }

        /// <summary>  
        /// 16进制字符串转字节数组  
        /// </summary>  
        /// <param name="hexString"></param>  
        /// <returns></returns>  
        public static byte[] StrToHexByte(string hexString)
        {
            // Spaces are removed first, so spaced input such as "1F 8B" parses the same as "1F8B".
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }

    }
}
