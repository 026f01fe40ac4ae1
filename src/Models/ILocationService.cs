namespace MimeZo.Models
{
    /// <summary>A platform service: the device's location service.</summary>
    public interface ILocationService
    {
        bool IsLocationServiceEnabled();
        void OpenLocationSettings();
    }
}
