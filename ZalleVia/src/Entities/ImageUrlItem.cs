/*
 * Pairs a key with an image URL, both plain strings.
 */
namespace ZalleVia.Entities
{
    public class ImageUrlItem
    {
        public string Key { get; set; }

        public string Url { get; set; }
    }
}
