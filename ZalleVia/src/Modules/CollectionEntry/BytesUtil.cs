using SkiaSharp;
using System.Collections.Generic;
using System.IO;

namespace ZalleVia.Modules.CollectionEntry
{
    /// <summary>
    /// Byte helpers for ESCUtil: joining arrays, code-set C digits and bitmap dot data. A pixel
    /// prints as a dot when its luminance is below half.
    /// </summary>
    public static class BytesUtil
    {
        public static byte[] ByteMerger(byte[] first, byte[] second)
        {
            var result = new byte[first.Length + second.Length];
            first.CopyTo(result, 0);
            second.CopyTo(result, first.Length);
            return result;
        }

        /// <summary>
        /// Every two decimal digits become one byte, so "1234" gives 12 and 34; an odd last digit
        /// stands alone.
        /// </summary>
        public static byte[] GetBytesFromDecString(string decString)
        {
            var result = new List<byte>();
            for (int i = 0; i < decString.Length; i += 2)
                result.Add(byte.Parse(decString.Substring(i, System.Math.Min(2, decString.Length - i))));
            return result.ToArray();
        }

        /// <summary>
        /// Raster data for GS v 0: xL xH yL yH, then each row left to right, eight dots a byte with
        /// the most significant bit first.
        /// </summary>
        public static byte[] GetBytesFromBitMap(SKBitmap bitmap)
        {
            int widthBytes = (bitmap.Width + 7) / 8;
            var stream = new MemoryStream();
            stream.WriteByte((byte)widthBytes);
            stream.WriteByte((byte)(widthBytes >> 8));
            stream.WriteByte((byte)bitmap.Height);
            stream.WriteByte((byte)(bitmap.Height >> 8));
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int xb = 0; xb < widthBytes; xb++)
                {
                    byte b = 0;
                    for (int bit = 0; bit < 8; bit++)
                    {
                        int x = xb * 8 + bit;
                        if (x < bitmap.Width && IsDot(bitmap.GetPixel(x, y)))
                            b |= (byte)(0x80 >> bit);
                    }
                    stream.WriteByte(b);
                }
            }
            return stream.ToArray();
        }

        /// <summary>
        /// Bands of ESC * bit-image lines, each ending with a line feed. mode is the ESC * m:
        /// 0 and 1 take 8 dots a column, 32 and 33 take 24.
        /// </summary>
        public static byte[] GetBytesFromBitMap(SKBitmap bitmap, int mode)
        {
            int bandHeight = mode >= 32 ? 24 : 8;
            var stream = new MemoryStream();
            for (int top = 0; top < bitmap.Height; top += bandHeight)
            {
                stream.WriteByte(0x1B);
                stream.WriteByte(0x2A);
                stream.WriteByte((byte)mode);
                stream.WriteByte((byte)bitmap.Width);
                stream.WriteByte((byte)(bitmap.Width >> 8));
                for (int x = 0; x < bitmap.Width; x++)
                {
                    for (int k = 0; k < bandHeight / 8; k++)
                    {
                        byte b = 0;
                        for (int bit = 0; bit < 8; bit++)
                        {
                            int y = top + k * 8 + bit;
                            if (y < bitmap.Height && IsDot(bitmap.GetPixel(x, y)))
                                b |= (byte)(0x80 >> bit);
                        }
                        stream.WriteByte(b);
                    }
                }
                stream.WriteByte(0x0A);
            }
            return stream.ToArray();
        }

        private static bool IsDot(SKColor color)
        {
            return color.Alpha > 127 && (color.Red * 299 + color.Green * 587 + color.Blue * 114) / 1000 < 128;
        }
    }
}
