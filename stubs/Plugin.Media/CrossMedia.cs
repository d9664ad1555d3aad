// Stands in for Xam.Plugin.Media (package not served): taking or picking a photo waits for the
// host, which answers with a file path (the person's photo) or null (cancelled).
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }

    public class MediaImplementation : IMedia
    {
        TaskCompletionSource<string> pending;

        public bool IsCameraAvailable { get; set; } = true;
        public bool IsTakePhotoSupported { get; set; } = true;
        public bool IsPickPhotoSupported { get; set; } = true;

        /// <summary>"take" or "pick" while the camera or the gallery is open, else null.</summary>
        public string PendingRequest { get; private set; }

        /// <summary>Raised when the camera or the gallery opens, with "take" or "pick".</summary>
        public event Action<string> Requested;

        public Task<bool> Initialize() => Task.FromResult(true);

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Request("take");

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Request("pick");

        /// <summary>Called by the host: the photo's file, or null when the person cancels.</summary>
        public void Answer(string path)
        {
            var request = pending;
            pending = null;
            PendingRequest = null;
            request?.TrySetResult(path);
        }

        async Task<MediaFile> Request(string kind)
        {
            if (pending != null)
                throw new InvalidOperationException("Only one operation can be active at a time");
            pending = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            PendingRequest = kind;
            Requested?.Invoke(kind);
            var path = await pending.Task;
            return path == null ? null : new MediaFile(path, () => File.OpenRead(path));
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<bool> Initialize();
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }

    public class MediaFile : IDisposable
    {
        readonly Func<Stream> streamGetter;

        public MediaFile(string path, Func<Stream> streamGetter)
        {
            Path = path;
            this.streamGetter = streamGetter;
        }

        public string Path { get; }

        public Stream GetStream() => streamGetter();

        /// <summary>The host's photo files carry no rotation to apply.</summary>
        public Stream GetStreamWithImageRotatedForExternalStorage() => streamGetter();

        public void Dispose() { }
    }

    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }

    public class PickMediaOptions
    {
        public bool SaveMetaData { get; set; } = true;
        public int CompressionQuality { get; set; } = 100;
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int? MaxWidthHeight { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public bool SaveToAlbum { get; set; }
        public bool SaveMetaData { get; set; } = true;
        public bool? AllowCropping { get; set; }
    }

    public class MediaPermissionException : Exception
    {
        public MediaPermissionException(params string[] permissions)
            : base($"{string.Join(", ", permissions)} permission(s) are required.") { }
    }
}
