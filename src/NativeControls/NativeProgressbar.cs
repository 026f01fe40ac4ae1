/*
 * Holds the two bindable values a platform renderer reads to draw the ring. The view has no
 * content of its own.
 */
using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>A ring filled to ProgressValue of MaxValue, drawn by the platform.</summary>
    public class NativeProgressbar : View
    {
        /// <summary>
        /// MaxValue defaults to 1 and ProgressValue to 0, so an unbound ring starts empty. Nothing
        /// here keeps ProgressValue within MaxValue. For example, 30 of 120 would fill a quarter.
        /// </summary>
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(nameof(MaxValue), typeof(double), typeof(NativeProgressbar), 1d);
        public static readonly BindableProperty ProgressValueProperty = BindableProperty.Create(nameof(ProgressValue), typeof(double), typeof(NativeProgressbar), 0d);

        public double MaxValue { get => (double)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }
        public double ProgressValue { get => (double)GetValue(ProgressValueProperty); set => SetValue(ProgressValueProperty, value); }
    }
}
