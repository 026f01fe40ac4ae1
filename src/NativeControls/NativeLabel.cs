using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>A label drawn by the platform's own text view.</summary>
    public class NativeLabel : Label
    {
    }
}
