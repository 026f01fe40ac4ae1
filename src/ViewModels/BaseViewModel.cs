using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MimeZo.ViewModels
{
    /// <summary>What the view models tell their bindings: a property that changed.</summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            OnPropertyChanged(name);
        }

        protected void OnPropertyChanged([CallerMemberName] string name = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    /// <summary>A row of a list to choose from (a bank, a sound, a colour): ImageOpacity2 = 1 shows it chosen, ImageOpacity1 = 1 not.</summary>
    public class ChoiceRow : BaseViewModel
    {
        double imageOpacity1, imageOpacity2;
        public double ImageOpacity1 { get => imageOpacity1; set => Set(ref imageOpacity1, value); }
        public double ImageOpacity2 { get => imageOpacity2; set => Set(ref imageOpacity2, value); }
    }
}
