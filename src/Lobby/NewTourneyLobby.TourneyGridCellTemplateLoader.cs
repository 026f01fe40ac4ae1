/*
 * Builds one tourney lobby cell in code and returns it as a Grid with seven fixed-height rows and
 * four columns, holding a background box, a header image, the name, the start time, the player
 * count, a horizontal strip of feature icons and the status. Most elements bind by path to
 * properties of whatever binding context the cell later receives. Converters are found by key
 * through FindResource, which reads parentValues, so that field must be set before
 * LoadDataTemplate runs. Each call builds a fresh element tree with its own name scope.
 */
using System.Collections.Generic;
using MimeZo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace MimeZo.Views.Lobby {

    [XamlFilePath("D:\\Xamarin\\MIMEZO\\MimeZo\\MimeZo\\Views\\Lobby\\NewTourneyLobby.xaml")]
    public partial class NewTourneyLobby : ContentPage, System.IDisposable {

        private sealed partial class TourneyGridCellTemplateLoader {
            /// <summary>
            /// Searched from first to last by FindResource, and the first element whose Resources
            /// holds the key wins; if this is null, the foreach in FindResource throws a
            /// NullReferenceException.
            /// </summary>
            internal object[] parentValues;
            internal NewTourneyLobby root;

            /// <summary>
            /// Each call creates new elements, so cells share no children; the only values shared
            /// between cells are the AnimationCLS image sources and the converter instances.
            /// </summary>
            internal object LoadDataTemplate() {
                var tourneyGrid = new Grid {
                    Padding = new Thickness(0),
                    RowSpacing = 4,
                    ColumnSpacing = 0
                };
                // A new NameScope per grid keeps element names in one generated cell separate from
                // those in every other cell.
                NameScope.SetNameScope(tourneyGrid, new NameScope());
                // Row heights are 2, 75, 30, 25, 25, 22 and 25, which sum to 204; with RowSpacing
                // 4 across six gaps, the cell's content height is 228. Row 0 is a thin spacer that
                // nothing is placed in.
                tourneyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2) });
                tourneyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(75) });
                tourneyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
                tourneyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
                tourneyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
                tourneyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(22) });
                tourneyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
                // Columns 0 and 3 are 3-unit gutters, and the two star columns of equal weight
                // split the remaining width in half.
                tourneyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3) });
                tourneyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
                tourneyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
                tourneyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3) });

                var background = new RoundedBox {
                    BackgroundColor = new Color(0.0470588244497776, 0.0470588244497776, 0.0470588244497776, 1d),
                    CornerRadius = 0,
                    BorderColor = new Color(0.0941176488995552, 0.08627451211214066, 0.09019608050584793, 1d),
                    BorderThickness = 1,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Placing the box at row 1 and spanning 6 rows covers rows 1 through 6, so it sits
                // under every element except the spacer row, and columns 1 and 2 leave both
                // gutters uncovered.
                Grid.SetRow(background, 1);
                Grid.SetRowSpan(background, 6);
                Grid.SetColumn(background, 1);
                Grid.SetColumnSpan(background, 2);
                tourneyGrid.Children.Add(background);

                var headerImage = new Image();
                Grid.SetRow(headerImage, 1);
                Grid.SetColumn(headerImage, 1);
                Grid.SetColumnSpan(headerImage, 2);
                // FindResource throws KeyNotFoundException if the converter key is found nowhere,
                // so a missing key makes the whole template load fail rather than just this image.
                headerImage.SetBinding(Image.SourceProperty, new Binding("HeaderImageURL", converter: (IValueConverter)FindResource("SetTourneyHeaderImage")));
                // Fill stretches the image to the 75-high row without keeping its aspect ratio.
                headerImage.Aspect = Aspect.Fill;
                headerImage.HeightRequest = 75;
                headerImage.WidthRequest = 245;
                headerImage.HorizontalOptions = LayoutOptions.FillAndExpand;
                headerImage.VerticalOptions = LayoutOptions.FillAndExpand;
                tourneyGrid.Children.Add(headerImage);

                var nameLabel = new Label {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetRow(nameLabel, 2);
                Grid.SetColumn(nameLabel, 1);
                Grid.SetColumnSpan(nameLabel, 2);
                // The name's color comes from ColorCode through a converter, while its text is
                // bound directly to TourName.
                nameLabel.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: (IValueConverter)FindResource("TourneyNameColor")));
                nameLabel.SetBinding(Label.TextProperty, new Binding("TourName"));
                nameLabel.FontSize = 20;
                nameLabel.Margin = new Thickness(7, 0, 0, 0);
                tourneyGrid.Children.Add(nameLabel);

                var clockImage = new Image();
                Grid.SetRow(clockImage, 3);
                Grid.SetColumn(clockImage, 1);
                // A "." path with an explicit source binds to the source object itself, so this
                // icon stays fixed whatever the cell's binding context is.
                clockImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_Clock));
                clockImage.HorizontalOptions = LayoutOptions.Start;
                // The clock and the start time label bind IsVisible to the same IsSTT path and
                // converter, so they show and hide together.
                clockImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: (IValueConverter)FindResource("StartTimeVisibility")));
                clockImage.VerticalOptions = LayoutOptions.Center;
                clockImage.WidthRequest = 15;
                clockImage.HeightRequest = 15;
                // With a left margin of 5 and a width of 15, the icon ends at 20, so the text's
                // left margin of 28 on the same row leaves an 8-unit gap.
                clockImage.Margin = new Thickness(5, 0, -5, 0);
                tourneyGrid.Children.Add(clockImage);

                var startTimeLabel = new Label {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(28, 0, 0, 0),
                    TextColor = Color.White
                };
                Grid.SetRow(startTimeLabel, 3);
                Grid.SetColumn(startTimeLabel, 1);
                Grid.SetColumnSpan(startTimeLabel, 2);
                // The start time is shown only after StartAndTime passes through the
                // UTCTimeConverter resource.
                startTimeLabel.SetBinding(Label.TextProperty, new Binding("StartAndTime", converter: (IValueConverter)FindResource("UTCTimeConverter")));
                startTimeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: (IValueConverter)FindResource("StartTimeVisibility")));
                startTimeLabel.FontSize = 12;
                tourneyGrid.Children.Add(startTimeLabel);

                var playersImage = new Image();
                Grid.SetRow(playersImage, 4);
                Grid.SetColumn(playersImage, 1);
                playersImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_User1));
                playersImage.HorizontalOptions = LayoutOptions.Start;
                playersImage.VerticalOptions = LayoutOptions.Center;
                playersImage.WidthRequest = 15;
                playersImage.HeightRequest = 15;
                playersImage.Margin = new Thickness(5, 0, -5, 0);
                tourneyGrid.Children.Add(playersImage);

                var playersLabel = new Label {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.White
                };
                // Unlike the start time label, this label covers only column 1, so a long players
                // text is confined to the left half.
                Grid.SetRow(playersLabel, 4);
                Grid.SetColumn(playersLabel, 1);
                playersLabel.SetBinding(Label.TextProperty, new Binding("Players"));
                playersLabel.FontSize = 12;
                playersLabel.Margin = new Thickness(28, 2, 0, 0);
                tourneyGrid.Children.Add(playersLabel);

                var featureStack = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(5, 0, 0, 2),
                    Spacing = 3,
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetRow(featureStack, 5);
                Grid.SetColumn(featureStack, 1);

                var sngImage = new Image();
                sngImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_SNG));
                sngImage.WidthRequest = 35;
                sngImage.HorizontalOptions = LayoutOptions.Start;
                sngImage.VerticalOptions = LayoutOptions.Center;
                // This visibility binds IsSTT with no converter, so the raw value is applied to
                // IsVisible, unlike the clock and start time, which go through
                // StartTimeVisibility.
                sngImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT"));
                featureStack.Children.Add(sngImage);

                var gameTypeImage = new Image();
                // ShowGameType supplies the image source directly, and no visibility binding is
                // set, so this icon's visibility is left at its default.
                gameTypeImage.SetBinding(Image.SourceProperty, new Binding("ShowGameType"));
                gameTypeImage.WidthRequest = 35;
                gameTypeImage.VerticalOptions = LayoutOptions.Center;
                gameTypeImage.HorizontalOptions = LayoutOptions.Start;
                featureStack.Children.Add(gameTypeImage);

                // Icons appear left to right in call order; only ReBuys and AddOns pass through
                // the AssignRImage converter, and the rest bind their paths straight to IsVisible.
                AddFeatureIcon(featureStack, AnimationCLS.Image_TourneyR, "ReBuys", "AssignRImage");
                AddFeatureIcon(featureStack, AnimationCLS.Image_TourneyA, "AddOns", "AssignRImage");
                AddFeatureIcon(featureStack, AnimationCLS.Image_Fast, "IsFast", null);
                AddFeatureIcon(featureStack, AnimationCLS.Image_Turbo, "IsTourbo", null);
                AddFeatureIcon(featureStack, AnimationCLS.Image_Private, "IsPassword", null);
                AddFeatureIcon(featureStack, AnimationCLS.Image_Reentry, "IsReEntry", null);
                AddFeatureIcon(featureStack, AnimationCLS.Image_LateReg, "IsLateReg", null);
                AddFeatureIcon(featureStack, AnimationCLS.Image_Bounty, "IsBounty", null);
                AddFeatureIcon(featureStack, AnimationCLS.Image_DoubleUp, "IsDoubleUp", null);
                // The stack sits in row 5, column 1 only, so all the icons share the left half of
                // the cell.
                tourneyGrid.Children.Add(featureStack);

                var statusLabel = new Label();
                Grid.SetRow(statusLabel, 6);
                Grid.SetColumn(statusLabel, 1);
                Grid.SetColumnSpan(statusLabel, 2);
                statusLabel.SetBinding(Label.TextProperty, new Binding("Status"));
                statusLabel.TextColor = Color.White;
                statusLabel.HorizontalTextAlignment = TextAlignment.Start;
                statusLabel.VerticalTextAlignment = TextAlignment.Start;
                statusLabel.FontSize = 14;
                // The top margin of -5 pulls the status text up into the gap above row 6.
                statusLabel.Margin = new Thickness(7, -5, 0, 5);
                tourneyGrid.Children.Add(statusLabel);

                return tourneyGrid;
            }

            /// <summary>
            /// Adds a fixed 15 by 15 icon to the stack whose visibility follows visibilityPath; a
            /// null converterKey means the bound value reaches IsVisible unconverted.
            /// </summary>
            private void AddFeatureIcon(StackLayout featureStack, ImageSource icon, string visibilityPath, string converterKey) {
                var iconImage = new Image();
                iconImage.SetBinding(Image.SourceProperty, new Binding(".", source: icon));
                // The null check skips FindResource, so entries without a converter never risk the
                // KeyNotFoundException.
                var converter = converterKey != null ? (IValueConverter)FindResource(converterKey) : null;
                iconImage.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath, converter: converter));
                iconImage.HorizontalOptions = LayoutOptions.Start;
                iconImage.VerticalOptions = LayoutOptions.Center;
                iconImage.WidthRequest = 15;
                iconImage.HeightRequest = 15;
                featureStack.Children.Add(iconImage);
            }

            /// <summary>
            /// Looks for the key in the Resources of each VisualElement in parentValues, in order,
            /// skipping entries that are not VisualElements or have no Resources, then falls back
            /// to Application.Current.Resources.
            /// </summary>
            private object FindResource(string key) {
                foreach (var parent in parentValues) {
                    if (parent is VisualElement provider && provider.Resources != null && provider.Resources.TryGetValue(key, out var value))
                        return value;
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;
                // Throwing rather than returning null stops a missing converter from becoming a
                // binding that silently has no converter.
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}
