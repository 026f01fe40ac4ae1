// Stand-in for the Rg.Plugins.Popup package, which no registry here serves: only the members this app calls.
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    /// <summary>
    /// How a popup scales and moves in and out. Set from XAML (<c>EasingIn="SinOut"</c> goes through
    /// Xamarin.Forms' own Easing converter) or from code. There is no screen to draw it on here, so
    /// the values are kept for whoever wants them and PopupNavigation shows pages at once.
    /// </summary>
    public class ScaleAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Center;
        public MoveAnimationOptions PositionOut { get; set; } = MoveAnimationOptions.Center;
        public double ScaleIn { get; set; } = 1;
        public double ScaleOut { get; set; } = 1;
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
        public bool HasBackgroundAnimation { get; set; }
    }
}
