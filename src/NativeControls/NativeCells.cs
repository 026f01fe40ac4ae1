using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>A list cell drawn natively by the platform.</summary>
    public class NativeViewCell : ViewCell
    {
    }

    /// <summary>A round profile picture drawn by the platform.</summary>
    public class NativeProfileImage : Image
    {
    }

}
