// Stands in for Syncfusion's SfPdfViewer (paid, not used): a plain view that keeps the loaded
// document's stream for the host; it renders no pages.
using System.IO;
using Xamarin.Forms;

namespace Syncfusion.SfPdfViewer.XForms
{
    public class SfPdfViewer : View
    {
        public static readonly BindableProperty InputFileStreamProperty =
            BindableProperty.Create(nameof(InputFileStream), typeof(Stream), typeof(SfPdfViewer));

        public Stream InputFileStream { get => (Stream)GetValue(InputFileStreamProperty); set => SetValue(InputFileStreamProperty, value); }

        public bool IsToolbarVisible { get; set; } = true;

        public void LoadDocument(Stream stream) => InputFileStream = stream;
    }
}
