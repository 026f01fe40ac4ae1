using System.ComponentModel;

namespace MimeZo.ViewModels.GameTables
{
    /// <summary>The binding context of the game table's popups.</summary>
    public class GameTablePopupViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
