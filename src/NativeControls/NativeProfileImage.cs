using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>A player's picture, drawn round by the platform.</summary>
    public class NativeProfileImage : Image
    {
    }
}
