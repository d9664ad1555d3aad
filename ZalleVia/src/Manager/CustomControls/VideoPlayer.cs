namespace Manager.CustomControls
{
    using System;
    using Xamarin.Forms;

    /// <summary>
    /// A view that plays Source; the platform renderer reports Status and Duration back.
    /// </summary>
    public class VideoPlayer : View, IVideoPlayerController
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(VideoSource), typeof(VideoPlayer), null);

        public VideoSource Source
        {
            get => (VideoSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public VideoStatus Status { get; set; }

        public TimeSpan Duration { get; set; }
    }
}
