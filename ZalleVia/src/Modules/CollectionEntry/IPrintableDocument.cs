/*
 * Base for printers that turn collection and debit receipt data into bytes, with helpers that lay
 * text out on a 32-character line.
 */
using ZalleVia.Modules.Debit;
using System;
using System.Linq;
using System.Text;

namespace ZalleVia.Modules.CollectionEntry
{
    public abstract class IPrintableDocument
    {
        public abstract byte[] GenerateDocument(CollectionPrintDto dto);
        public abstract byte[] GenerateDebitDocument(DebitReceiptPrintDto dto);
        /// <summary>
        /// A line of 32 dashes as UTF-8 bytes.
        /// </summary>
        protected static byte[] OneLineByte()
        {
            var prefix = string.Concat(Enumerable.Repeat("-", 32));
            return Encoding.UTF8.GetBytes($"{prefix}");
        }
        /// <summary>
        /// Puts spaces between two strings to fill 32 characters, leaving newlines out of the
        /// count. For example, "Total" and "12.50" are 10 characters together, so 22 spaces go
        /// between them. If the pair reaches 32 or more, no space is added.
        /// </summary>
        protected static byte[] GenerateColumnFromTwoString(string first, string second)
        {
            var val = 32 - (first.Replace(Environment.NewLine, "").Length + second.Replace(Environment.NewLine, "").Length);
            var spaces = string.Concat(Enumerable.Repeat(" ", val <= 0 ? 0 : val));
            var result = $"{first}{spaces}{second}";
            return Encoding.UTF8.GetBytes(result);
        }
        /// <summary>
        /// Same layout, wrapped in ESCUtil's bold-on and bold-off commands.
        /// </summary>
        protected static byte[] GenerateColumnFromTwoStringBold(string first, string second)
        {
            var val = 32 - (first.Replace(Environment.NewLine, "").Length + second.Replace(Environment.NewLine, "").Length);
            var spaces = string.Concat(Enumerable.Repeat(" ", val <= 0 ? 0 : val));
            var result = $"{first}{spaces}{second}";
            return ESCUtil.byteMerger(new byte[][] { ESCUtil.boldOn(), Encoding.UTF8.GetBytes(result), ESCUtil.boldOff() });
        }
    }
    public static class PrintExtension
    {
        public static byte[] ToByte(this string val)
        {
            // Replaces every dotless 'ı' with 'i' before encoding.
            var parsedVal = val.Replace("ı", "i");
            return Encoding.UTF8.GetBytes(parsedVal);
        }
    }
}
