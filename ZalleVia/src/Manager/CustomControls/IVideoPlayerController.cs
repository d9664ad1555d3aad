/*
 * Pairs a three-state playback status with a time span, both settable by whoever holds the
 * controller.
 */
namespace Manager.CustomControls
{
    using System;

    public enum VideoStatus
    {
        NotReady,
        Playing,
        Paused
    }

    public interface IVideoPlayerController
    {
        VideoStatus Status { get; set; }
        TimeSpan Duration { get; set; }
    }
}
