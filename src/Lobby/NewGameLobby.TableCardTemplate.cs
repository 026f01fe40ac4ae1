/*
 * Builds, in code, the view for one lobby table entry: a two-row, two-column Grid with a
 * background image, the table name, the blinds, a player count and a game-type icon. Each text or
 * image is bound to the item's binding context through TableName, Blinds, TotalPlayers and GameID.
 * Converters for the blinds and the game type are looked up by key through FindTemplateResource.
 * That lookup searches the parentValues elements first and then the application resources, so
 * parentValues must be set before LoadDataTemplate runs for page-level converters to be found.
 */
using Xamarin.Forms;
using MimeZo.UtilityClasses;

namespace MimeZo.Views.Lobby {

    public partial class NewGameLobby {

        private sealed partial class TableCardTemplate {

            /// <summary>
            /// Elements whose Resources are searched in array order for converter keys; when null,
            /// only application resources are consulted.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Creates a new Grid on every call, so each list item gets its own view tree and
            /// bindings.
            /// </summary>
            internal object LoadDataTemplate() {
                Grid card = new Grid();
                // Two fixed 60-unit rows make the card 120 units tall; the equal star weights of
                // 25 give each column half the width.
                card.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
                card.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
                card.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                card.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });

                Image rowBackground = new Image();
                // Spans both rows and columns and is added first, so every later child draws on
                // top of it.
                Grid.SetRow(rowBackground, 0);
                Grid.SetRowSpan(rowBackground, 2);
                Grid.SetColumn(rowBackground, 0);
                Grid.SetColumnSpan(rowBackground, 2);
                // A Binding with Source and no path binds that object itself to the image source.
                rowBackground.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.Image_RowBg });
                card.Children.Add(rowBackground);

                Label tableNameLabel = new Label();
                Grid.SetRow(tableNameLabel, 0);
                Grid.SetColumn(tableNameLabel, 0);
                Grid.SetColumnSpan(tableNameLabel, 2);
                tableNameLabel.HorizontalTextAlignment = TextAlignment.Center;
                // The name sits at the top of row 0 and the blinds at the bottom of the same row,
                // so both share the 60-unit row.
                tableNameLabel.VerticalTextAlignment = TextAlignment.Start;
                tableNameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                tableNameLabel.Margin = new Thickness(40, 18, 40, 0);
                Span tableNameSpan = new Span();
                tableNameSpan.FontFamily = "RobotoRegular";
                tableNameSpan.SetBinding(Span.TextProperty, new Binding("TableName"));
                tableNameSpan.FontAttributes = FontAttributes.Bold;
                tableNameSpan.FontSize = 16D;
                tableNameSpan.TextColor = Color.White;
                FormattedString tableNameText = new FormattedString();
                tableNameText.Spans.Add(tableNameSpan);
                tableNameLabel.FormattedText = tableNameText;
                card.Children.Add(tableNameLabel);

                Label blindsLabel = new Label();
                Grid.SetRow(blindsLabel, 0);
                Grid.SetColumn(blindsLabel, 0);
                Grid.SetColumnSpan(blindsLabel, 2);
                blindsLabel.HorizontalTextAlignment = TextAlignment.Center;
                blindsLabel.VerticalTextAlignment = TextAlignment.End;
                blindsLabel.Margin = new Thickness(0, 0, 0, -3);
                blindsLabel.TextColor = Color.White;
                // The converter runs before the format string, so a converted value v is shown as
                // "Blinds : v". A null converter from the lookup leaves the raw Blinds value to be
                // formatted.
                blindsLabel.SetBinding(Label.TextProperty, new Binding("Blinds", BindingMode.Default,
                    (IValueConverter)FindTemplateResource("BigNumberToKMBConverter"), null, "Blinds : {0}"));
                blindsLabel.FontSize = 13D;
                card.Children.Add(blindsLabel);

                // A rounded, translucent pill 20 units tall sits behind the player icon and the
                // count, inset 60 units on each side.
                BoxView playersBackground = new BoxView();
                Grid.SetRow(playersBackground, 1);
                Grid.SetColumn(playersBackground, 0);
                Grid.SetColumnSpan(playersBackground, 2);
                playersBackground.HorizontalOptions = LayoutOptions.FillAndExpand;
                playersBackground.VerticalOptions = LayoutOptions.StartAndExpand;
                playersBackground.BackgroundColor = new Color(0.11372549086809158D, 0.11372549086809158D, 0.11372549086809158D, 1D);
                playersBackground.Opacity = 0.3D;
                playersBackground.HeightRequest = 20D;
                playersBackground.WidthRequest = 90D;
                playersBackground.Margin = new Thickness(60, -3, 60, 3);
                playersBackground.CornerRadius = new CornerRadius(10);
                card.Children.Add(playersBackground);

                Image playersIcon = new Image();
                Grid.SetRow(playersIcon, 1);
                Grid.SetColumn(playersIcon, 0);
                playersIcon.SetBinding(Image.SourceProperty, new Binding { Source = AnimationCLS.Image_User1 });
                // The icon hugs the right edge of column 0 and the count hugs the left edge of
                // column 1, so both meet at the centre line.
                playersIcon.HorizontalOptions = LayoutOptions.End;
                playersIcon.VerticalOptions = LayoutOptions.Start;
                playersIcon.HeightRequest = 14D;
                playersIcon.WidthRequest = 14D;
                playersIcon.Margin = new Thickness(0, 0, 0, 0);
                card.Children.Add(playersIcon);

                Label playersLabel = new Label();
                Grid.SetRow(playersLabel, 1);
                Grid.SetColumn(playersLabel, 1);
                playersLabel.HorizontalTextAlignment = TextAlignment.Start;
                playersLabel.VerticalTextAlignment = TextAlignment.Start;
                playersLabel.TextColor = new Color(0.3803921639919281D, 1D, 0D, 1D);
                playersLabel.SetBinding(Label.TextProperty, new Binding("TotalPlayers"));
                playersLabel.FontSize = 10D;
                // The -5 left margin pulls the count slightly toward the icon.
                playersLabel.Margin = new Thickness(-5, 0, 5, 0);
                card.Children.Add(playersLabel);

                Image gameTypeIcon = new Image();
                Grid.SetRow(gameTypeIcon, 1);
                Grid.SetColumn(gameTypeIcon, 0);
                // Spans both columns and is added last, so it draws above the pill and the count
                // where they overlap.
                Grid.SetColumnSpan(gameTypeIcon, 2);
                gameTypeIcon.SetBinding(Image.SourceProperty, new Binding("GameID", BindingMode.Default,
                    (IValueConverter)FindTemplateResource("GameIDToGameTypeIconConverter")));
                gameTypeIcon.HorizontalOptions = LayoutOptions.CenterAndExpand;
                gameTypeIcon.VerticalOptions = LayoutOptions.Center;
                gameTypeIcon.Margin = new Thickness(0, 3, 0, -3);
                gameTypeIcon.WidthRequest = 50D;
                gameTypeIcon.HeightRequest = 20D;
                card.Children.Add(gameTypeIcon);

                return card;
            }

            /// <summary>
            /// The first VisualElement in parentValues whose Resources contain the key wins, and
            /// entries that are not VisualElements are skipped. If both a parent and the
            /// application define the key, the parent's value is returned.
            /// </summary>
            private object FindTemplateResource(string key) {
                if (parentValues != null) {
                    foreach (object parent in parentValues) {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
                            return value;
                    }
                }
                // The null-conditional covers the case where no Application is current; a key
                // found nowhere yields null.
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                    return appValue;
                return null;
            }
        }
    }
}
