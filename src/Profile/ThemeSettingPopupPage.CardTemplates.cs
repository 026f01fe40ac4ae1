/*
 * Builds the two item templates used by the theme settings popup, one for face cards and one for
 * back cards. Each template makes a picture, a selection marker and a name label, and binds them
 * by property name to whatever item the list gives it. In both templates the three views share one
 * grid cell. Views added later are drawn on top, so the marker covers the picture and the name
 * covers both.
 */
using MimeZo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Profile
{
    public partial class ThemeSettingPopupPage : PopupPage
    {
        private static DataTemplate CreateFaceCardTemplate()
        {
            // The factory lambda runs each time the list needs a new item view, so every card gets
            // its own grid and controls. Bindings then resolve against that card's item.
            return new DataTemplate(() =>
            {
                // Row heights are absolute and total 95 units. Column widths are star shares
                // summing to 100, so in a 200-wide cell the columns come out as 5, 150, 40 and 5.
                // Spanning columns 1 and 2 then gives 190 units.
                var grid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(2.5) },
                        new RowDefinition { Height = new GridLength(10) },
                        new RowDefinition { Height = new GridLength(80) },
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

                var faceCardImage = new Image
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit
                };
                faceCardImage.SetBinding(Image.SourceProperty, "FaceCardImage");
                Grid.SetRow(faceCardImage, 2);
                Grid.SetColumn(faceCardImage, 1);
                Grid.SetColumnSpan(faceCardImage, 2);
                grid.Children.Add(faceCardImage);

                // It uses the same row, column and span as the face picture and is added after it,
                // so it overlays the picture exactly. Its visibility follows ImageOpacity2 on the
                // item.
                var selectedImage = new Image
                {
                    Source = "SelectedFacecard",
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit
                };
                Grid.SetRow(selectedImage, 2);
                Grid.SetColumn(selectedImage, 1);
                Grid.SetColumnSpan(selectedImage, 2);
                selectedImage.SetBinding(VisualElement.IsVisibleProperty, "ImageOpacity2");
                grid.Children.Add(selectedImage);

                // Sharing row 2 with the images, End alignment puts the name at the bottom of the
                // 80-unit row, drawn over the lower edge of the pictures.
                var nameLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.End,
                    TextColor = Color.FromHex("#F7C639"),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 13
                };
                Grid.SetRow(nameLabel, 2);
                Grid.SetColumn(nameLabel, 1);
                Grid.SetColumnSpan(nameLabel, 2);
                nameLabel.SetBinding(Label.TextProperty, "FaceCardDisplayName");
                grid.Children.Add(nameLabel);

                return grid;
            });
        }

        /// <summary>A back card: its picture, the selected marker over it and its name.</summary>
        private static DataTemplate CreateBackCardTemplate()
        {
            return new DataTemplate(() =>
            {
                var backCardImage = new Image { Aspect = Aspect.AspectFit, HeightRequest = 80, Margin = new Thickness(5) };
                backCardImage.SetBinding(Image.SourceProperty, "BackCardImage");
                // It has no margin, unlike the picture with its 5-unit margin, so the marker
                // extends past the picture's edges.
                var selectedImage = new Image { Source = "SelectedTableTheme", Aspect = Aspect.AspectFit, HeightRequest = 80 };
                selectedImage.SetBinding(VisualElement.IsVisibleProperty, "ImageOpacity2");
                var nameLabel = new Label { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.End, TextColor = Color.FromHex("#F7C639"), FontSize = 13 };
                nameLabel.SetBinding(Label.TextProperty, "BackCardName");
                // With no row or column set, every child lands in the grid's single cell. The
                // order of the Children list sets the stacking: picture, then marker, then name.
                return new Grid { Children = { backCardImage, selectedImage, nameLabel } };
            });
        }
    }
}
