/*
 * A touchable control that shows an image filling its area with a centred white caption on top;
 * each bindable property, when set to a new value, pushes it straight into the matching child view
 * or, for RegularScale, into the control's own Scale.
 */
using TouchEffect;
using Xamarin.Forms;

namespace MimeZo.Views.ActionButton
{
    /// <summary>
    /// An image button with a caption that shrinks to PressedScale while touched and raises
    /// Completed when the touch ends.
    /// </summary>
    public class SubmitImage : TouchView
    {
        public static readonly BindableProperty RegularSourceProperty = BindableProperty.Create(nameof(RegularSource), typeof(ImageSource), typeof(SubmitImage), null,
            propertyChanged: (b, o, n) => ((SubmitImage)b).image.Source = (ImageSource)n);
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(SubmitImage), null,
            propertyChanged: (b, o, n) => ((SubmitImage)b).label.Text = (string)n);
        /// <summary>
        /// Its callback sets the whole control's Scale, so a value of 0.8 draws image and caption
        /// at 80 percent; leaving the default 1 fires no callback.
        /// </summary>
        public static readonly BindableProperty RegularScaleProperty = BindableProperty.Create(nameof(RegularScale), typeof(double), typeof(SubmitImage), 1d,
            propertyChanged: (b, o, n) => ((SubmitImage)b).Scale = (double)n);
        public static readonly BindableProperty PressedScaleProperty = BindableProperty.Create(nameof(PressedScale), typeof(double), typeof(SubmitImage), 1d);

        readonly Image image = new Image { Aspect = Aspect.Fill };
        readonly Label label = new Label { TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };

        public SubmitImage()
        {
            // Both children sit in the grid's one cell; the label is added second, so it is drawn
            // over the image.
            Content = new Grid { Children = { image, label } };
        }

        public ImageSource RegularSource { get => (ImageSource)GetValue(RegularSourceProperty); set => SetValue(RegularSourceProperty, value); }
        public string LabelText { get => (string)GetValue(LabelTextProperty); set => SetValue(LabelTextProperty, value); }
        public double RegularScale { get => (double)GetValue(RegularScaleProperty); set => SetValue(RegularScaleProperty, value); }
        public double PressedScale { get => (double)GetValue(PressedScaleProperty); set => SetValue(PressedScaleProperty, value); }
    }
}
