/*
 * Builds, in code, the view for one lobby table row and wraps it in a RippleViewCell. The outer
 * grid has four proportional columns and two fixed-height rows. Its children are stacked in the
 * order they are added, so the full-row background sits beneath everything and the status label
 * sits over the seat progress bar. Bindings without an explicit source resolve against the cell's
 * BindingContext. Those properties are GameID, TableName, Blinds, MinMax, Maxplayers, AvlPlayers
 * and TotalPlayers.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MimeZo.NativeControls;
using MimeZo.UtilityClasses;

namespace MimeZo.Views.Lobby
{
    public partial class NewGameLobby : ContentPage
    {
        private sealed partial class TableRowTemplate
        {
            /// <summary>
            /// Each call creates a fresh set of views, so no control is shared between rows. The
            /// object return type fits the Func&lt;object&gt; factory that a DataTemplate accepts.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // The star weights 39, 28, 18 and 15 sum to 100, so each column takes that
                // percentage of the row width. The fixed rows of 40 and 25 plus one unit of row
                // spacing make the row 66 units tall.
                Grid bg = new Grid
                {
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(39, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(28, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) }
                    },

                    RowDefinitions =
                          {
                              new RowDefinition { Height = new GridLength(40) },
                              new RowDefinition { Height = new GridLength(25) }
                          },
                    RowSpacing = 1,
                    ColumnSpacing = 0,
                };

                Image rowBackground = new Image
                {
                    Aspect = Aspect.Fill,

                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The "." path with an explicit source binds the image to the
                // AnimationCLS.newrowbg object itself, not to the row item.
                rowBackground.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.newrowbg));
                // In Children.Add(view, left, right, top, bottom) the end indexes are exclusive,
                // so 0,4,0,2 spans all four columns and both rows. It is added first so that it
                // stays underneath.
                bg.Children.Add(rowBackground, 0, 4, 0, 2);

                // This image shares column 0, row 0 with the icon added next. The same 2-unit top
                // margin keeps the two aligned.
                bg.Children.Add(new Image
                {
                    Source = "gametypebg",

                    Aspect = Aspect.AspectFit,

                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 2, 0, 0)
                }, 0, 0);

                Image gameTypeIcon = new Image
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 2, 0, 0),
                    WidthRequest = 40
                };
                // The converter is looked up by key when the template is built. A missing key
                // makes the dictionary indexer throw, and a value that is not an IValueConverter
                // fails the cast.
                gameTypeIcon.SetBinding(Image.SourceProperty, new Binding("GameID", converter: (IValueConverter)Application.Current.Resources["GameIDToGameTypeIconConverter"]));
                bg.Children.Add(gameTypeIcon, 0, 0);

                Span tableNameSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontSize = 16,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White
                };
                tableNameSpan.SetBinding(Span.TextProperty, "TableName");
                // Tail truncation ends a long table name with an ellipsis inside column 0, row 1.
                bg.Children.Add(new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(5, 0, 0, 0),
                    FormattedText = new FormattedString { Spans = { tableNameSpan } }
                }, 0, 1);

                Span blindsSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontSize = 13,
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.Bold
                };
                // The string format is applied to the converter's result. If that result is a
                // number, F2 shows two decimals, so 2.5 becomes 2.50.
                blindsSpan.SetBinding(Span.TextProperty, new Binding("Blinds", converter: (IValueConverter)Application.Current.Resources["BigNumberToKMBConverter"], stringFormat: "{0:F2}"));

                // The Auto column sizes to the currency symbol and the star column takes the rest
                // of the width, with 5 units between them.
                Grid blindsGrid = new Grid
                {
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    },
                    ColumnSpacing = 5,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                blindsGrid.Children.Add(new Label
                {
                    FormattedText = new FormattedString
                    {
                        Spans = { new Span { FontFamily = "RobotoRegular", Text = "€", FontSize = 15, TextColor = Color.White, FontAttributes = FontAttributes.Bold } }
                    }
                }, 0, 0);
                blindsGrid.Children.Add(new Label
                {
                    FormattedText = new FormattedString { Spans = { blindsSpan } }
                }, 1, 0);
                // Columns 1 to 2 (exclusive) and rows 0 to 2 (exclusive) place the blinds in
                // column 1, centred over both rows.
                bg.Children.Add(blindsGrid, 1, 2, 0, 2);

                Span buyInSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 13,
                    TextColor = Color.White
                };
                // Unlike the blinds binding, this one has no string format, so the converter's
                // output is shown as it is.
                buyInSpan.SetBinding(Span.TextProperty, new Binding("MinMax", converter: (IValueConverter)Application.Current.Resources["BigNumberToKMBConverter"]));

                Grid buyInGrid = new Grid
                {
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    },
                    ColumnSpacing = 5,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                buyInGrid.Children.Add(new Label
                {
                    FormattedText = new FormattedString
                    {
                        Spans = { new Span { FontFamily = "RobotoRegular", Text = "€", FontSize = 15, TextColor = Color.White, FontAttributes = FontAttributes.Bold } }
                    }
                }, 0, 0);
                buyInGrid.Children.Add(new Label
                {
                    FormattedText = new FormattedString { Spans = { buyInSpan } }
                }, 1, 0);
                // The buy-in goes in column 2, spanning both rows, and is built the same way as
                // the blinds group.
                bg.Children.Add(buyInGrid, 2, 3, 0, 2);

                NativeProgressbar seatsProgress = new NativeProgressbar();
                // The maximum comes from Maxplayers and the current value from AvlPlayers, so the
                // bar shows one against the other.
                seatsProgress.SetBinding(NativeProgressbar.MaxValueProperty, "Maxplayers");
                seatsProgress.SetBinding(NativeProgressbar.ProgressValueProperty, "AvlPlayers");
                bg.Children.Add(seatsProgress, 3, 4, 0, 2);

                Span totalPlayersSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontAttributes = FontAttributes.Bold
                };
                totalPlayersSpan.SetBinding(Span.TextProperty, "TotalPlayers");

                Label statusLabel = new Label
                {
                    FormattedText = new FormattedString { Spans = { totalPlayersSpan } }
                };
                // A dynamic resource looks the style up by key and follows later changes to it. A
                // missing key leaves the label's default look rather than throwing.
                statusLabel.SetDynamicResource(VisualElement.StyleProperty, "LobbyTableStatuslabelStyle");
                // This label shares column 3 with the progress bar and is added after it, so the
                // player count draws on top of the bar.
                bg.Children.Add(statusLabel, 3, 4, 0, 2);

                return new RippleViewCell
                {
                    View = bg
                };
            }
        }
    }
}
