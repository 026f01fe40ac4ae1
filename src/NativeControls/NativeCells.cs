using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>A list cell that the platform draws with a ripple when tapped.</summary>
    public class RippleViewCell : ViewCell
    {
    }

    /// <summary>A list cell drawn natively by the platform.</summary>
    public class NativeViewCell : ViewCell
    {
    }

    /// <summary>A round profile picture drawn by the platform.</summary>
    public class NativeProfileImage : Image
    {
    }

    /// <summary>A label drawn with the platform's own font.</summary>
    public class NativeLabel : Label
    {
    }
}
