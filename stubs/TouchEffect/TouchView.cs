// Stand-in for the TouchEffect package, which no registry here serves: only the members this app calls.
using TouchEffect.EventArgs;
using Xamarin.Forms;

namespace TouchEffect
{
    /// <summary>
    /// Handler of <see cref="TouchView.Completed"/>. Methods taking (VisualElement, TouchCompletedEventArgs)
    /// or (object, System.EventArgs) fit it too, since its parameters are more derived.
    /// </summary>
    public delegate void TouchCompletedEventHandler(TouchView sender, TouchCompletedEventArgs args);

    /// <summary>A view that reports a finished touch (press and release on it).</summary>
    public class TouchView : ContentView
    {
        public event TouchCompletedEventHandler Completed;

        /// <summary>
        /// What the platform calls when a touch on this view ends: raises <see cref="Completed"/>,
        /// unless the view is disabled.
        /// </summary>
        public void SendCompleted()
        {
            if (!IsEnabled)
                return;
            Completed?.Invoke(this, new TouchCompletedEventArgs());
        }
    }
}
