using System;
using Xamarin.Forms;

namespace MimeZo.Views.GameTables.SubViews
{
    /// <summary>A check box with its text: a tap turns it on or off and tells OnCheckedChanged its CheckID and state.</summary>
    public class CSTCheckBox : ContentView
    {
        public static readonly BindableProperty CheckIDProperty = BindableProperty.Create(nameof(CheckID), typeof(string), typeof(CSTCheckBox), "");

        public event Action<string, bool> OnCheckedChanged;

        readonly Image box = new Image { Source = "CheckBoxOff", WidthRequest = 25, HeightRequest = 25 };
        readonly Label text = new Label { TextColor = Color.White, VerticalTextAlignment = TextAlignment.Center };
        bool isChecked;

        public CSTCheckBox()
        {
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { box, text } };
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => IsChecked = !IsChecked;
            GestureRecognizers.Add(tap);
        }

        public string CheckID { get => (string)GetValue(CheckIDProperty); set => SetValue(CheckIDProperty, value); }
        public string CheckText { get => text.Text; set => text.Text = value; }
        public string CheckTextColor { get => text.TextColor.ToHex(); set => text.TextColor = Color.FromHex(value); }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                box.Source = value ? "CheckBoxOn" : "CheckBoxOff";
                OnCheckedChanged?.Invoke(CheckID, value);
            }
        }
    }
}
