using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>The device's camera or gallery (the platform's part, through DependencyService); the picture's file goes to Success.</summary>
    public class ImageCropper : IDisposable
    {
        public interface IPictureSource { Task<string> TakePicture(bool camera); }

        public Action<string> Success;

        public Task ShowCamera(Page page) => Show(true);
        public Task ShowGallary(Page page) => Show(false);

        async Task Show(bool camera)
        {
            string file = await DependencyService.Get<IPictureSource>().TakePicture(camera);
            // The picture comes after the caller's own code, as it does from the device's picker.
            if (file != null) Device.BeginInvokeOnMainThread(() => Success?.Invoke(file));
        }

        public void Dispose() { }
    }
}
