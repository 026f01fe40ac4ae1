using Xamarin.Forms;

namespace MimeZo.NativeControls
{
    /// <summary>An entry drawn by the platform: a password look and the sign-in background are its options.</summary>
    public class NativeEntry : Entry
    {
        public static readonly BindableProperty IsCustomtPasswordProperty = BindableProperty.Create(nameof(IsCustomtPassword), typeof(bool), typeof(NativeEntry), false);
        public static readonly BindableProperty IsLoginPassBGProperty = BindableProperty.Create(nameof(IsLoginPassBG), typeof(bool), typeof(NativeEntry), false);

        public bool IsCustomtPassword { get => (bool)GetValue(IsCustomtPasswordProperty); set => SetValue(IsCustomtPasswordProperty, value); }
        public bool IsLoginPassBG { get => (bool)GetValue(IsLoginPassBGProperty); set => SetValue(IsLoginPassBGProperty, value); }
        /// <summary>The look of the note on another player at the table.</summary>
        public bool IsPlayerEntry { get; set; }
    }
}
