/*
 * A tappable row of a box image and a caption; a tap on the whole view flips IsChecked when the
 * view is enabled, and the setter swaps the image and raises OnCheckedChanged only on a real
 * change.
 */
using System;
using Xamarin.Forms;

namespace MimeZo.Views.GameTables.SubViews
{
    /// <summary>A tick box with its caption; a tap flips it and raises OnCheckedChanged(CheckID, IsChecked).</summary>
    public class CSTCheckBox : ContentView
    {
        public static readonly BindableProperty CheckIDProperty = BindableProperty.Create(nameof(CheckID), typeof(string), typeof(CSTCheckBox), "");

        public event Action<string, bool> OnCheckedChanged;

        /// <summary>
        /// A 25 by 25 box that starts with the off image, matching isChecked's false.
        /// </summary>
        readonly Image box = new Image { Source = "CheckBoxOff", WidthRequest = 25, HeightRequest = 25 };
        readonly Label caption = new Label { TextColor = Color.FromHex("#f5f5f5"), VerticalTextAlignment = TextAlignment.Center };
        bool isChecked;

        public CSTCheckBox()
        {
            var tap = new TapGestureRecognizer();
            // Disabled views ignore taps, but code can still set IsChecked.
            tap.Tapped += (s, e) => { if (IsEnabled) IsChecked = !IsChecked; };
            GestureRecognizers.Add(tap);
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { box, caption } };
        }

        public string CheckID { get => (string)GetValue(CheckIDProperty); set => SetValue(CheckIDProperty, value); }
        public string CheckText { get => caption.Text; set => caption.Text = value; }
        /// <summary>The caption's colour, as "#AARRGGBB" or "#RRGGBB".</summary>
        public string CheckTextColor { set => caption.TextColor = Color.FromHex(value); }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                // Setting the same value twice raises no second event.
                if (isChecked == value)
                    return;
                isChecked = value;
                box.Source = value ? "CheckBoxOn" : "CheckBoxOff";
                // CheckID is passed along so one handler can tell several boxes apart.
                OnCheckedChanged?.Invoke(CheckID, value);
            }
        }
    }
}
