// Stand-in for the RoundedBoxView.Forms.Plugin.Abstractions package, which no registry here serves: only the members this app calls.
using Xamarin.Forms;

namespace RoundedBoxView.Forms.Plugin.Abstractions
{
    /// <summary>
    /// A BoxView with a border. Its rounded corners are BoxView's own CornerRadius (and
    /// CornerRadiusProperty), which takes a plain number for all four corners: a second property of
    /// that name here would make XAML's look-up of "CornerRadius" ambiguous.
    /// </summary>
    public class RoundedBoxView : BoxView
    {
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(RoundedBoxView), Color.Transparent);

        public static readonly BindableProperty BorderThicknessProperty =
            BindableProperty.Create(nameof(BorderThickness), typeof(int), typeof(RoundedBoxView), 0);

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public int BorderThickness
        {
            get => (int)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }
    }
}
