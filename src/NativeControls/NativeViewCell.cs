using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>The app's list cell; its selection colour is the platform's.</summary>
    public class NativeViewCell : ViewCell
    {
    }
}
