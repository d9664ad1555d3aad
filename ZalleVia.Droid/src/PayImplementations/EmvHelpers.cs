using System;
using System.Collections.Generic;
using Android.Text;
using ZalleVia.Modules.CollectionEntry;

namespace ZalleVia.Droid.PayImplementations
{
    public static class EmvHelpers {
        /// <summary>
        /// Keys and the first item are the upper-case tag, and the length is in bytes. Empty or
        /// odd-length input gives an empty map, and a repeated tag makes Add throw.
        /// </summary>
        public static Dictionary<string, (string, int, string)> BuildTLVMap(string hexStr)
        {
            Dictionary<string, (string, int, string)> tlvMap = new Dictionary<string, (string, int, string)>();

            if (string.IsNullOrEmpty(hexStr) || hexStr.Length % 2 != 0)
                return tlvMap;

            int position = 0;
            while (position != hexStr.Length)
            {
                var tag = GetTag(hexStr, position);
                // A "00" tag is taken as padding, so parsing stops and the entries read so far are
                // returned.
                if (TextUtils.IsEmpty(tag.Item1) || "00".Equals(tag.Item1))
                {
                    break;
                }
                //Re adjust the index position after the length of the Tag is calculated
                position = tag.Item2;
                var len = GetLength(hexStr, position);
                //Re adjust the index position after the Length of the Data is calculated
                position = len.Item2;
                var val = GetValue(hexStr, position, len.Item1);
                tlvMap.Add(tag.Item1, (tag.Item1, len.Item1, val.Item1));

                position = val.Item2;
            }

            return tlvMap;
        }

        /** Calculates Tag
 * Tag Means Data identifier in TLV Structure. It may be of 1 to 3 bytes
 *
 * @param hexString The String in which tag is going to count.
 * @param position  Data Objects Staring Position
 */
        private static (string, int) GetTag(string hexString, int position)
        {
            string str1 = ESCUtil.JavaSubString(hexString, position, position + 2);
            string str2 = position + 4 <= hexString.Length ? ESCUtil.JavaSubString(hexString, position + 2, position + 4) : "00";
            int n1 = Convert.ToInt32(str1, 16);
            int n2 = Convert.ToInt32(str2, 16);
            // For example, in "9F02" 0x9F has its low five bits set and 0x02 lacks bit 8, so the
            // tag is four hex characters.
            string tag;
            // multi-byte tag
            if ((n1 & 0x1F) == 0x1F)
            {
                // subsequent byte has bit 8 set
                if ((n2 & 0x80) == 0x80)
                    tag = ESCUtil.JavaSubString(hexString, position, position + 6);
                else
                    tag = ESCUtil.JavaSubString(hexString, position, position + 4);
            }
            else
            {
                // single-byte tag
                tag = ESCUtil.JavaSubString(hexString, position, position + 2);
            }

            return (tag.ToUpper(), position + tag.Length);
        }

        /** Calculate Length
 * It specifies the length of the Value Field.
 *
 * @param hexString
 * @param position
 */
        private static (int, int) GetLength(string hexString, int position)
        {
            int index = position;
            string str = ESCUtil.JavaSubString(hexString, index, index + 2);
            index += 2;
            int n = Convert.ToInt32(str, 16);
            // Long form: in "81C8", 0x81 says one length byte follows, so the length is 0xC8 = 200
            // and index moves four characters.
            if ((n & 0x80) != 0)
            {
                int nbytes = n & 0x7f;
                str = ESCUtil.JavaSubString(hexString, index, index + (nbytes * 2));
                index += (nbytes * 2);
            }
            return (Convert.ToInt32(str, 16), index);
        }
        /**Calculate Value
 * To find the index position just after the Length field. This index is the starting of the Data Value of that specific TLV Structure
 *
 * @param hexStr
 * @param position
 * @param len
 */
        private static (string, int) GetValue(string hexStr, int position, int len)
        {
            // Length counts bytes, so the value spans len * 2 hex characters.
            string value = ESCUtil.JavaSubString(hexStr, position, position + len * 2);
            return (value.ToUpper(), position + (len * 2));
        }
    }

}
