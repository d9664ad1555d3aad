/*
 * Pairs a key with an image held as bytes or a media file.
 */
using Plugin.Media.Abstractions;

namespace ZalleVia.Entities
{
    public class ImageItem
    {
        public string Key { get; set; }

        public byte[] ImageByte { get; set; }

        public MediaFile MediaFile { get; set; }
    }
}
