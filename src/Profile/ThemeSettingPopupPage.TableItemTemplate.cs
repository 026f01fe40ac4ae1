/*
 * Builds the item template for a list of table themes. Each templated item is a grid of
 * fixed-height rows and proportional columns. It holds a theme image, a selection marker drawn
 * over that image, and a name label, all filled by bindings against the item's binding context.
 */
using DLToolkit.Forms.Controls;
using MimeZo.LanguageHelpers;
using MimeZo.Models;
using MimeZo.Views.Profile;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    public partial class ThemeSettingPopupPage : PopupPage
    {
        /// <summary>
        /// Each call returns a new DataTemplate. Its factory lambda runs once per templated item,
        /// so every item gets its own grid and child views.
        /// </summary>
        private static DataTemplate CreateTableItemTemplate()
        {
            return new DataTemplate(() =>
            {
                // The row heights are fixed and sum to 175 (2.5+10+130+30+2.5). The star columns
                // split the width 2.5:75:20:2.5 out of 100, so spanning columns 1 and 2 gives
                // content 95% of the width with equal side gutters.
                var grid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(2.5) },
                        new RowDefinition { Height = new GridLength(10) },
                        new RowDefinition { Height = new GridLength(130) },
                        new RowDefinition { Height = new GridLength(30) },
                        new RowDefinition { Height = new GridLength(2.5) }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(75, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) }
                    }
                };

                var tableImage = new Image
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(10)
                };
                // Binding paths are plain strings, so renaming the item's TableImage property
                // silently leaves the image empty.
                tableImage.SetBinding(Image.SourceProperty, "TableImage");
                // Row 2 is the 130-high row; the 10 margin insets the image inside it.
                Grid.SetRow(tableImage, 2);
                Grid.SetColumn(tableImage, 1);
                Grid.SetColumnSpan(tableImage, 2);
                grid.Children.Add(tableImage);

                var selectedImage = new Image
                {
                    Source = "SelectedTableTheme",
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit
                };
                // Same cell as tableImage but added after it, so this marker draws on top of the
                // theme image.
                Grid.SetRow(selectedImage, 2);
                Grid.SetColumn(selectedImage, 1);
                Grid.SetColumnSpan(selectedImage, 2);
                // Visibility follows the item's ImageOpacity2 value, so only the flagged item
                // shows the marker.
                selectedImage.SetBinding(VisualElement.IsVisibleProperty, "ImageOpacity2");
                grid.Children.Add(selectedImage);

                var nameLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    TextColor = Color.FromHex("#F7C639"),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 13,
                    Margin = new Thickness(0, 0, 0, 10)
                };
                // Row 3 is the 30-high row; the 10 bottom margin leaves 20 for the 13-point text.
                Grid.SetRow(nameLabel, 3);
                Grid.SetColumn(nameLabel, 1);
                Grid.SetColumnSpan(nameLabel, 2);
                nameLabel.SetBinding(Label.TextProperty, "TableDisplayName");
                grid.Children.Add(nameLabel);

                return grid;
            });
        }
    }
}
