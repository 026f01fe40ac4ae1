using System.Threading.Tasks;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>A popup tells its owner it has closed.</summary>
    public delegate Task PopupCloseDelegate();

    /// <summary>A popup hands its owner a command: one string, or a command and its fields.</summary>
    public delegate void PopupCommandDelegate(params string[] args);
}
