namespace Manager.CustomControls
{
    /// <summary>
    /// Where a VideoPlayer reads its video from.
    /// </summary>
    public class VideoSource
    {
        public string Uri { get; private set; }

        public static VideoSource FromUri(string uri)
        {
            return new VideoSource { Uri = uri };
        }
    }
}
