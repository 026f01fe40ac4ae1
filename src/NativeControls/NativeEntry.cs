using System.Linq;
using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>An entry whose look the platform draws (background, border); IsOnlyNumbers keeps it to digits.</summary>
    public class NativeEntry : Entry
    {
        public static readonly BindableProperty IsOnlyNumbersProperty = BindableProperty.Create(nameof(IsOnlyNumbers), typeof(bool), typeof(NativeEntry), false,
            propertyChanged: (b, o, n) => ((Entry)b).Keyboard = (bool)n ? Keyboard.Numeric : Keyboard.Default);

        public bool IsOnlyNumbers { get => (bool)GetValue(IsOnlyNumbersProperty); set => SetValue(IsOnlyNumbersProperty, value); }
        public bool IsShowBGC { get; set; }
        public bool IsBorderless { get; set; }

        public NativeEntry()
        {
            TextChanged += (s, e) => { if (IsOnlyNumbers && e.NewTextValue != null && !e.NewTextValue.All(char.IsDigit)) Text = e.OldTextValue; };
        }
    }
}
