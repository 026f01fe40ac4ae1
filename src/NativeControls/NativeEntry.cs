using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>The app's entry; its look (plain background, password eye, digits only) is drawn by the platform.</summary>
    public class NativeEntry : Entry
    {
        public bool IsCustomtPassword { get; set; }
        public bool IsPlaneTextBG { get; set; }
        public bool IsPlayerEntry { get; set; }
        public bool IsOnlyNumbers { get => Keyboard == Keyboard.Numeric; set => Keyboard = value ? Keyboard.Numeric : Keyboard.Default; }

        /// <summary>The text box itself.</summary>
        public Entry MyTxt => this;
    }
}
