/*
 * Builds, in code, the row cell for the hand-selection popup's list: a ViewCell holding a one-row,
 * four-column grid that shows a hand id, a winner name, a pot value and seven card images. Each
 * value is bound by property name to the row's binding context. LoadDataTemplate builds a new cell
 * on every call and hooks the cell's Appearing event to Cell_OnAppearing on root. Converters come
 * from FindResource, which checks the parentValues elements before application-wide resources.
 */
#pragma warning disable 1591

using Xamarin.Forms;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES {
    
    
    /// <summary>
    /// SelectHandForVisualizer
    /// </summary>
    public partial class SelectHandForVisualizer : Rg.Plugins.Popup.Pages.PopupPage {
        
        private sealed partial class HandRowTemplate
        {
            /// <summary>
            /// Returns a new ViewCell on each call, so every list row gets its own grid, labels and
            /// images rather than sharing controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid { RowSpacing = 0.0, ColumnSpacing = 0.0 };
                var viewCell = new ViewCell();
                viewCell.Appearing += root.Cell_OnAppearing;

                // Star widths split the space in the ratio 20:25:20:42. The four weights total
                // 107, so the hand id column gets 20/107, about 19% of the row width, and the
                // cards column gets about 39%.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42, GridUnitType.Star) });
                // The single row has a fixed height of 40 units. Every child is placed in row 0
                // and set to centre vertically within it.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

                var handIdLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(4, 0, 2, 0),
                    LineBreakMode = LineBreakMode.NoWrap
                };
                Grid.SetRow(handIdLabel, 0);
                Grid.SetColumn(handIdLabel, 0);
                handIdLabel.SetBinding(Label.TextProperty, "HandID");
                grid.Children.Add(handIdLabel);

                var winnerNameLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0, 0, 2, 0),
                    LineBreakMode = LineBreakMode.NoWrap
                };
                Grid.SetRow(winnerNameLabel, 0);
                Grid.SetColumn(winnerNameLabel, 1);
                winnerNameLabel.SetBinding(Label.TextProperty, "WinnerName");
                grid.Children.Add(winnerNameLabel);

                var potValueLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0, 0, 2, 0),
                    LineBreakMode = LineBreakMode.NoWrap
                };
                Grid.SetRow(potValueLabel, 0);
                Grid.SetColumn(potValueLabel, 2);
                // PotValue goes through the BigNumberToKMBConverter resource first. The "0.##"
                // format then allows at most two decimal places, and it only changes the text when
                // the converter returns a number.
                potValueLabel.SetBinding(Label.TextProperty, new Binding("PotValue",
                    converter: (IValueConverter)FindResource("BigNumberToKMBConverter"),
                    stringFormat: "{0:0.##}"));
                grid.Children.Add(potValueLabel);

                var cardsLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 1.0,
                    FlowDirection = FlowDirection.MatchParent,
                    HorizontalOptions = LayoutOptions.Center
                };
                Grid.SetRow(cardsLayout, 0);
                Grid.SetColumn(cardsLayout, 3);

                // The card converter is looked up once and shared by all seven image bindings.
                // Each image binds to the whole WinnerCards value and passes its own index as the
                // converter parameter.
                var faceCardsConverter = (IValueConverter)FindResource("HHFaceCards");
                IValueConverter faceCardsVisibilityConverter = null;
                for (int cardIndex = 0; cardIndex < 7; cardIndex++)
                {
                    // Invariant culture keeps the parameter as plain digits "0" to "6" whatever
                    // the device locale is.
                    string cardParameter = cardIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    var cardImage = new Image
                    {
                        HeightRequest = 20.0,
                        WidthRequest = 15.0
                    };
                    cardImage.SetBinding(Image.SourceProperty, new Binding("WinnerCards",
                        converter: faceCardsConverter,
                        converterParameter: cardParameter));
                    // Images at indexes 0 and 1 get no visibility binding, so they always stay
                    // visible. Images at indexes 2 to 6 are shown or hidden by the visibility
                    // converter.
                    if (cardIndex >= 2)
                    {
                        // The visibility converter is resolved the first time it is needed, at
                        // index 2, and then reused for the remaining images.
                        if (faceCardsVisibilityConverter == null)
                            faceCardsVisibilityConverter = (IValueConverter)FindResource("HHFaceCardsVisibility");
                        cardImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("WinnerCards",
                            converter: faceCardsVisibilityConverter,
                            converterParameter: cardParameter));
                    }
                    cardImage.VerticalOptions = LayoutOptions.Center;
                    cardImage.HorizontalOptions = LayoutOptions.Center;
                    cardsLayout.Children.Add(cardImage);
                }
                grid.Children.Add(cardsLayout);

                viewCell.View = grid;
                return viewCell;
            }

            /// <summary>
            /// Walks parentValues in order and returns the first matching entry. Entries that are
            /// not VisualElements, or whose Resources is null, are skipped. If parentValues is null
            /// or nothing matches, the key is read from Application.Current.Resources.
            /// </summary>
            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                            return value;
                    }
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
#pragma warning restore 1591
