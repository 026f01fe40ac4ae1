using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>A list row that ripples when touched.</summary>
    public class RippleViewCell : ViewCell
    {
    }
}
