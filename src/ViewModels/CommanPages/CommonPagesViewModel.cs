namespace MimeZo.ViewModels.CommanPages
{
    /// <summary>The binding context of the common pages.</summary>
    public class CommonPagesViewModel
    {
    }
}
