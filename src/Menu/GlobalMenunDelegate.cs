namespace MimeZo.Views.Menu
{
    /// <summary>A menu asks its page to open (true) or close (false) it.</summary>
    public delegate void GlobalMenunDelegate(bool IsClick);
}
