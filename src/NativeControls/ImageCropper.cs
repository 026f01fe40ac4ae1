using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>
    /// Stand-in for the device's camera and photo gallery with their cropper: no device here, so the
    /// platform hands the picture as a file (PictureFile), and Success gets its path.
    /// </summary>
    public class ImageCropper : IDisposable
    {
        /// <summary>The picture the platform's camera or gallery gives; set by the platform.</summary>
        public static string PictureFile;

        public Action<string> Success;

        public Task ShowCamera(Page page) => Pick();

        public Task ShowGallary(Page page) => Pick();

        Task Pick()
        {
            if (!string.IsNullOrEmpty(PictureFile))
                Success?.Invoke(PictureFile);
            return Task.CompletedTask;
        }

        public void Dispose()
        {
        }
    }
}
