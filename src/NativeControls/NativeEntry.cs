/*
 * An Entry that carries options for a platform renderer to read. Only the number-only option acts
 * here: it switches the keyboard and also undoes any edit that leaves non-digit text.
 */
using System.Linq;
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
        /// <summary>
        /// When the value changes, the keyboard becomes numeric for true and returns to the default
        /// keyboard for false.
        /// </summary>
        public static readonly BindableProperty IsOnlyNumbersProperty = BindableProperty.Create(nameof(IsOnlyNumbers), typeof(bool), typeof(NativeEntry), false,
            propertyChanged: (b, o, n) => ((Entry)b).Keyboard = (bool)n ? Keyboard.Numeric : Keyboard.Default);

        public bool IsOnlyNumbers { get => (bool)GetValue(IsOnlyNumbersProperty); set => SetValue(IsOnlyNumbersProperty, value); }
        /// <summary>
        /// These are plain properties, not bindable, so a binding cannot set them.
        /// </summary>
        public bool IsShowBGC { get; set; }
        public bool IsPlaneTextBG { get; set; }

        /// <summary>The text box itself.</summary>
        public Entry MyTxt => this;
        public bool IsBorderless { get; set; }

        public NativeEntry()
        {
            // An edit that leaves any non-digit puts the old text back. For example, "12" typed to
            // "12a" returns to "12". An empty box passes, because All is true on no characters. A
            // point or a minus sign is refused.
            TextChanged += (s, e) => { if (IsOnlyNumbers && e.NewTextValue != null && !e.NewTextValue.All(char.IsDigit)) Text = e.OldTextValue; };
        }
        /// <summary>The look of the note on another player at the table.</summary>
        public bool IsPlayerEntry { get; set; }
    }
}
