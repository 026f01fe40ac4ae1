namespace MimeZo.Models
{
    /// <summary>A platform service: ends the app.</summary>
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
