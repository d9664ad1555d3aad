using SkiaSharp;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ZalleVia.Modules.CollectionEntry
{
    /// <summary>
    /// Builds ESC/POS command bytes for thermal receipt printers; each method returns bytes meant
    /// to be sent as they are.
    /// </summary>
    public static class ESCUtil
    {
        /// <summary>
        /// Text for QR and bar codes is sent as GB18030, as the printer expects; a .NET host must
        /// register the code-pages encoding provider for it.
        /// </summary>
        private static Encoding Gb18030 => Encoding.GetEncoding("GB18030");

        public static byte ESC = 0x1b;
        public static byte FS = 0x1c;
        public static byte GS = 0x1d;
        public static byte DLE = 0x10;
        public static byte EOT = 0x04;
        public static byte ENQ = 0x05;
        public static byte SP = 0x20;
        public static byte HT = 0x09;
        public static byte LF = 0x0a;
        public static byte CR = 0x0d;
        public static byte FF = 0x0c;
        public static byte CAN = 0x18;

        /**
         *  Description:初始化打印机
         * @return
         */
        public static byte[] Init_printer()
        {
            return new byte[] { ESC, 0x40 };
        }

        /**
      * set the printer darkness  
      *
      * @param value The level of print darkness,should between 1 and 5 
      * @return
      */
        public static byte[] SetPrinterDarkness(int value)
        {
            // GS ( E with a 4-byte parameter block; value is sent high byte first, so 3 becomes
            // 0x00 0x03.
            return new byte[] { 0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x05, (byte) (value >> 8), (byte) (value & 0xFF) };
        }


        /**
         * 二维码
         *
         * @param code       The data to be printed    
         * @param modulesize The size of the square pixel dots for printing QR code,default value 8 
         * @param errorlevel The parameter N determines the error correction capability of the symbol among L(7%), M(15%), Q(25%), and H(30%)  
         * @return
         */
        public static byte[] GetPrintQRCode(string code, int modulesize, int errorlevel)
        {
            // Write errors are only logged, and whatever was written before the failure is still
            // returned.
            MemoryStream bytes = new MemoryStream();

            try
            {
                // Size and error level are set before the data is stored, and the print command
                // comes last.
                bytes.Write(setQRCodeSize(modulesize));
                bytes.Write(setQRCodeErrorLevel(errorlevel));
                bytes.Write(getQCodeBytes(code));
                bytes.Write(getBytesForPrintQRCode(true));
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            return bytes.ToArray();
        }

        /**
         * Double QRcode  
         *
         * @param code1        QR code 1 data
         * @param code2        QR code 2 data
         * @param modulesize   The size of the square pixel dots for printing QR code,default value 8
         * @param errorlevel   The parameter N determines the error correction capability of the symbol among L(7%), M(15%), Q(25%), and H(30%)
         * @return
         */
        public static byte[] getPrintDoubleQRCode(string code1, string code2, int modulesize, int errorlevel)
        {
            MemoryStream bytes = new MemoryStream();
            
            try
            {
                bytes.Write(setQRCodeSize(modulesize));
                bytes.Write(setQRCodeErrorLevel(errorlevel));
                bytes.Write(getQCodeBytes(code1));
                // false leaves out the trailing line feed so the second code prints on the same
                // line.
                bytes.Write(getBytesForPrintQRCode(false));
                bytes.Write(getQCodeBytes(code2));
                // ESC \ moves the print position 0x18 (24) dots, which leaves a gap between the
                // two codes.
                bytes.Write(new byte[] { 0x1b, 0x5c, 0x18, 0x00 });
                bytes.Write(getBytesForPrintQRCode(true));

            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            return bytes.ToArray();
        }
        /**
         * Barcode printing
         * @param data   The data to be printed
         * @param symbology
         *           UPC-A = 0
         *           UPC-E = 1
         *           JAN13(EAN13) = 2
         *           JAN8(EAN8) = 3
         *           CODE39 = 4
         *           ITF = 5
         *           CODABAR = 6
         *           CODE93 = 72
         *           CODE128 = 73
         * @param height Height
         * @param width  Width [2-6]
         * @param textposition  : Select an OPTIONAL HRI character printing position
         *        0 Does not print
         *        1 Above the bar code
         *        2 Below the bar code
         *        3 Both above and below the bar code
         * @return
         */
        public static byte[] getPrintBarCode(string data, int symbology, int height, int width, int textposition)
        {
            // A symbology outside 0..10 prints only a line feed.
            if (symbology < 0 || symbology > 10)
            {
                return new byte[] { LF };
            }
            if (width < 2 || width > 6)
            {
                width = 2;
            }

            if (textposition < 0 || textposition > 3)
            {
                textposition = 0;
            }
            if (height < 1 || height > 255)
            {
                height = 162; //by default
            }

            MemoryStream bytes = new MemoryStream();
            try
            {
                // Sets the HRI font (GS f), HRI position (GS H), module width (GS w) and height
                // (GS h), then feeds a line.
                bytes.Write(new byte[] { 0x1D, 0x66, 0x1, 0x1D, 0x48, (byte) textposition, 0x1D, 0x77, (byte) width, 0x1D, 0x68, (byte) height, 0x0A });

                byte[] bar;
                if (symbology == 10)
                {
                    // Symbology 10 converts data with BytesUtil.GetBytesFromDecString instead of
                    // encoding it as GB18030.
                    bar = BytesUtil.GetBytesFromDecString(data.ToString());
                }
                else
                {
                    bar = Gb18030.GetBytes(data);
                }
                // Above 7, GS k with m = 73 and a code set prefix: 8 gives "{A", 9 "{B" and 10
                // "{C". The length byte counts the two prefix bytes.
                if (symbology > 7)
                {
                    bytes.Write(new byte[] { 0x1D, 0x6B, 0x49, (byte)(bar.Length + 2), 0x7B, (byte)((0x41) + (symbology - 8)) });
                }
                else
                {
                    // m = 65 + symbology, so 0 sends 65 and 4 sends 69. The length is a single
                    // byte, so it covers at most 255 data bytes.
                    bytes.Write(new byte[] { 0x1D, 0x6B, (byte)(symbology + 65), (byte)bar.Length });
                }
                bytes.Write(bar);

            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            return bytes.ToArray();
        }
        /**
         * 打印位图
         *
         * @param bitmap 需要打印的图片
         * @param mode   图片转换的模式，参考getBytesFromBitMap(bitmap,mode)
         * @return
         */
        public static byte[] printBitmap(SKBitmap bitmap, int mode)
        {
            //原点模式打印位图
            byte[] header = new byte[] { GS, 0x76, 0x30, (byte)mode };
            // The data follows the GS v 0 header directly, so it must already hold the raster size
            // and dot rows that command reads.
            byte[] data = BytesUtil.GetBytesFromBitMap(bitmap);
            return BytesUtil.ByteMerger(header, data);
        }

        public static byte[] printBitmap(SKBitmap bitmap)
        {
            //原点模式打印位图
            byte[] header = new byte[] { GS, 0x76, 0x30, 0x00 };
            byte[] data = BytesUtil.GetBytesFromBitMap(bitmap);
            return BytesUtil.ByteMerger(header, data);
        }

        /// <summary>
        /// Takes raster bytes that are already converted and only prefixes the normal-size GS v 0
        /// header.
        /// </summary>
        public static byte[] printBitmap(byte[] bytes)
        {
            //原点模式打印位图
            byte[] header = new byte[] { GS, 0x76, 0x30, 0x00 };
            return BytesUtil.ByteMerger(header, bytes);

        }


        /**
         * 逐行打印位图
         *
         * @param bitmap 需要打印的位图
         * @param mode   需要设置的模式，bitmap左旋或者右旋。参考:getBytesFromBitMap(bitmap,mode)
         * @return
         */
        public static byte[] selectBitmap(SKBitmap bitmap, int mode)
        {
            // ESC 3 0 sets line spacing to zero so image rows print without gaps, and ESC 2
            // restores the default spacing afterwards.
            return BytesUtil.ByteMerger(
              BytesUtil.ByteMerger(new byte[] { 0x1b, 0x33, 0x00 },
                      BytesUtil.GetBytesFromBitMap(bitmap, mode)),
              new byte[] { 0x0A, 0x1b, 0x32 }
          );
        }

        /**
         * 换行
         *
         * @param lineNum 要换行的行数
         * @return
         */
        public static byte[] nextLine(int lineNum)
        {
            // Zero returns an empty array, and a negative count throws on allocation.
            byte[] lines = new byte[lineNum];

            for (int i = 0; i < lineNum; i++)
            {
                lines[i] = LF;
            }
            return lines;
        }
        /**
         * 打开一位下划线
         *
         * @return
         */
        public static byte[] underlineWithOneDotWidthOn()
        {
            return new byte[] { ESC, 0x2D, 0x01 };
        }

        /**
         * 取消china字符模式
         *
         * @return
         */
        public static byte[] cancelChineseChracterMode()
        {
            return new byte[] { FS, 0x2E, 0x00 };
        }

        /**
         * 打开二位下划线
         *
         * @return
         */
        public static byte[] underlineWithTwoDotWidthOn()
        {
            return new byte[] { ESC, 0x2D, 0x02 };
        }

        /**
         * 关闭下划线模式
         *
         * @return
         */
        public static byte[] underlineOff()
        {
            return new byte[] { ESC, 0x2D, 0x0 };
        }

        /**
         * 打开加粗模式
         *
         * @return
         */
        public static byte[] boldOn()
        {
            // ESC E reads only the lowest bit, so 0x0F turns bold on.
            return new byte[] { ESC, 0x45, 0x0F };
        }

        /**
         * 关闭加粗模式
         *
         * @return
         */
        public static byte[] boldOff()
        {
            return new byte[] { ESC, 0x45, 0x0 };
        }


        /**
         * 进入汉字模式，汉字字符模式 
         *
         * @return
         */
        public static byte[] singleByte()
        {
            // FS . leaves double-byte character mode, so text bytes are read as single-byte
            // characters.
            return new byte[] { FS, 0x2E };
        }

        /**
         * 取消汉字模式
         *
         * @return
         */
        public static byte[] singleByteOff()
        {
            // FS & enters double-byte character mode.
            return new byte[] { FS, 0x26 };
        }

        /**
         * 设置汉字下字符的编码
         *
         * @param charset 字符格式,1-繁体中文，2-日文，36-新版常用中文 GBK(ANSI37)，37-GB18030.
         * @return
         */
        public static byte[] setCodeSystemSingle(byte charset)
        {
            // ESC t selects the single-byte code page, while FS C below selects the double-byte
            // character set.
            return new byte[] { ESC, 0x74, charset };
        }

        /**
         * 设置汉字下字符的编码
         *
         * @param charset 字符格式,1-繁体中文，2-日文，36-新版常用中文 GBK(ANSI37)，37-GB18030.
         * @return
         */
        public static byte[] setCodeSystem(byte charset)
        {
            return new byte[] { FS, 0x43, charset };
        }

        /**
         * 设置左对齐
         *
         * @return
         */
        public static byte[] byteMerger(byte[][] byteList)
        {
            // Null parts are skipped, so an empty optional section adds nothing.
            return byteList.Where(b => b != null).SelectMany(b => b).ToArray();
        }

        public static byte[] alignLeft()
        {
            return new byte[] { ESC, 0x61, 0x00 };
        }

        /**
         * 设置居中对齐
         *
         * @return
         */
        public static byte[] alignCenter()
        {
            return new byte[] { ESC, 0x61, 0x01 };
        }

        /**
         * 设置右对齐
         *
         * @return
         */
        public static byte[] alignRight()
        {
            return new byte[] { ESC, 0x61, 0x02 };
        }

        /**
         * Set the size of the printed QR code square
         * @param modulesize 
         * @return
         */
        private static byte[] setQRCodeSize(int modulesize)
        {
            // GS ( k with cn 49 and fn 67 sets the QR module size in dots.
            return new byte[] { 29, 40, 107, 3, 0, 49, 67, (byte)modulesize };

        }

        // Error correction level 48 =7%,49 =15%,50 = 25%, 51 = 30% 
        private static byte[] setQRCodeErrorLevel(int errorlevel)
        {
            // fn 69 sets the error level: errorlevel 0..3 becomes 48..51, from L up to H.
            return new byte[] { 29, 40, 107, 3, 0, 49, 69, (byte)(48 + errorlevel) };

        }

        /**
         * Print the QR code
         * @param single
         * @return
         */
        private static byte[] getBytesForPrintQRCode(bool single)
        {
            //29,40,107,3,0,49,81,48
            byte[] printOut;
            // The single form ends with a line feed after the fn 81 print command so later output
            // starts below the code.
            if (single)
            {
                printOut = new byte[9];
                printOut[8] = 0x0A;
            }
            else
                printOut = new byte[8];
            printOut[0] = 0x1D;
            printOut[1] = 0x28;
            printOut[2] = 0x6B;
            printOut[3] = 0x03;
            printOut[4] = 0x00;
            printOut[5] = 0x31;
            printOut[6] = 0x51;
            printOut[7] = 0x30;
            return printOut;
        }

        /**
         * Code format setting
         * @param code
         * @return
         */
        private static byte[] getQCodeBytes(string code)
        {
            MemoryStream bytes = new MemoryStream();
            try
            {
                byte[] type = Gb18030.GetBytes(code);
                // The stored length is the data plus the three bytes cn, fn and m. For example,
                // 100 data bytes give 103, sent as 0x67 then 0x00, low byte first.
                int store_len = type.Length + 3;
                // The cap limits both the length field and the number of data bytes copied below.
                if (store_len > 7092) store_len = 7092;
                bytes.WriteByte(0x1D);
                bytes.WriteByte(0x28);
                bytes.WriteByte(0x6B);
                bytes.WriteByte((byte)store_len);
                bytes.WriteByte((byte)(store_len >> 8));
                bytes.WriteByte(0x31);
                bytes.WriteByte(0x50);
                bytes.WriteByte(0x30);

                for (int i = 0; i < type.Length && i < store_len; i++)
                {
                    bytes.WriteByte(type[i]);
                }


            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            return bytes.ToArray();
        }

      
        /// <summary>
        /// Java-style substring with an exclusive end, so ("receipt", 1, 4) gives "ece".
        /// </summary>
        public static string JavaSubString(this string s, int start, int end)
        {
            return s.Substring(start, end - start);
        }

        /// <summary>
        /// Renders one key:value pair per line, without a trailing newline; a null bundle gives an
        /// empty string.
        /// </summary>
        public static string BundletoString(this IDictionary<string, object> bundle)
        {
            if (bundle == null) return string.Empty;
            else
            {

                var sb = new StringBuilder();

                var keys = bundle.Keys;

                foreach (var key in keys)
                {
                    sb.Append(key);
                    sb.Append(":");
                    sb.Append(bundle[key]);
                    sb.Append("\n");
                }
                if (sb.Length > 0)
                    sb.Remove(sb.Length - 1, 1);

                return sb+"";

            }
        }

        private static void Write(this MemoryStream stream, byte[] data)
        {
            stream.Write(data, 0, data.Length);
        }

    }
}
