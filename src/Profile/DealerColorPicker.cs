/*
 * Two pickers for chat settings. DealerColorPicker lays out the view model's colour list, keeps
 * the tick on the tapped colour and raises its event with that colour. FontSizeSlide stacks four
 * size labels, and each one raises its own size.
 */
using System.Linq;
using DLToolkit.Forms.Controls;
using MimeZo.ViewModels.Profile;
using Xamarin.Forms;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace MimeZo.Views.Profile
{
    /// <summary>The colours for the dealer's chat messages, three a row; a tap ticks one and raises DealerColorCommand with it.</summary>
    public class DealerColorPicker : ContentView
    {
        public event Menu.WinningTextColorCommandDelegate DealerColorCommand;
        /// <summary>
        /// With three columns, seven colours would fill rows of 3, 3 and 1.
        /// </summary>
        readonly FlowListView ColorItemList = new FlowListView { FlowColumnCount = 3, HasUnevenRows = true, BackgroundColor = Color.Transparent };

        public DealerColorPicker()
        {
            // Each item gets a swatch bound to BackColor and a tick bound to ImageOpacity2. The
            // tick shows through its opacity alone.
            ColorItemList.FlowColumnTemplate = new DataTemplate(() =>
            {
                var swatch = new RoundedBox { BorderColor = Color.FromHex("#575757"), BorderThickness = 2, CornerRadius = 2, HeightRequest = 35 };
                swatch.SetBinding(BackgroundColorProperty, "BackColor");
                var tick = new Image { Source = "IconTick3", WidthRequest = 25, HeightRequest = 25 };
                tick.SetBinding(OpacityProperty, "ImageOpacity2");
                return new Grid { Padding = 2.5, Children = { swatch, tick } };
            });
            // The list comes from a new view model of this picker's own, so its first ticks are
            // whatever that list holds.
            ColorItemList.FlowItemsSource = new ProfilePageViewModel().ShowDealerColorList();
            ColorItemList.FlowItemTapped += (s, e) =>
            {
                // Every item must be an AllSoundType, or the cast throws. The tapped item gets
                // opacity 1 and all others 0, so just one tick shows.
                foreach (ProfilePageViewModel.AllSoundType item in ColorItemList.FlowItemsSource)
                    item.ImageOpacity2 = item == e.Item ? 1 : 0;
                // The event is raised after the ticks change. If nothing is subscribed, the tap
                // only moves the tick.
                DealerColorCommand?.Invoke(((ProfilePageViewModel.AllSoundType)e.Item).BackColor);
            };
            // The dark box and the list share one grid cell, so the list is drawn over the box as
            // its backdrop.
            Content = new Grid { Children = { new RoundedBox { BackgroundColor = Color.FromHex("#191919"), CornerRadius = 3 }, ColorItemList } };
        }
    }

    /// <summary>The chat font sizes; a tap raises FontSizeCommand with the size.</summary>
    public class FontSizeSlide : ContentView
    {
        public delegate void FontSizeCommandDelegate(string FontSize);
        public event FontSizeCommandDelegate FontSizeCommand;

        public FontSizeSlide()
        {
            var sizes = new StackLayout { BackgroundColor = Color.FromHex("#191919") };
            // Each label is drawn in the size it names, parsed from the string. Each tap sends
            // that label's own string, because foreach gives every pass a fresh variable.
            foreach (string size in new[] { "12", "14", "16", "18" })
            {
                var label = new Label { Text = size, TextColor = Color.White, FontSize = double.Parse(size), Padding = 5 };
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => FontSizeCommand?.Invoke(size);
                label.GestureRecognizers.Add(tap);
                sizes.Children.Add(label);
            }
            Content = sizes;
        }
    }
}
