/*
 * Builds the row template for a hand-history list. Each row is a native view cell holding a
 * two-row grid with a background image, seven hole-card images, five board-card images and four
 * small labels, bound to properties of the row's data item. Only the board cards get the converter
 * found in page or application resources, so hole-card properties reach Image.Source unconverted.
 */
using MimeZo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : Rg.Plugins.Popup.Pages.PopupPage, System.IDisposable {

        private DataTemplate CreateHandTemplate() {
            // The factory lambda runs once for each row created, so every row gets its own grid,
            // name scope and converter lookup.
            return new DataTemplate(() => {
                var cardConverter = FindCardConverter();

                var cell = new NativeViewCell();
                var nameScope = new NameScope();
                // A per-cell name scope means the "ClubGrid" name registered below resolves within
                // this row only.
                NameScope.SetNameScope(cell, nameScope);

                var clubGrid = new Grid {
                    StyleId = "ClubGrid",
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    Padding = new Thickness(0)
                };
                ((INameScope)nameScope).RegisterName("ClubGrid", clubGrid);

                // Ten star columns totalling 104 shares: for example column 1 gets 15/104 of the
                // row width. Hole cards use columns 1 and 2 and board cards use columns 4 to 8.
                foreach (var width in new[] { 1, 15, 20, 5, 12, 12, 12, 12, 12, 3 })
                    clubGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) });
                // Row 0 holds all content at 82 units. Row 1 is a 3-unit strip left empty.
                clubGrid.RowDefinitions.Add(new RowDefinition { Height = 82 });
                clubGrid.RowDefinitions.Add(new RowDefinition { Height = 3 });

                // The Add overload takes left, right, top and bottom, so the background spans
                // columns 0 to 9 in row 0.
                clubGrid.Children.Add(new Image {
                    Aspect = Aspect.Fill,
                    Source = "HandCardsBG",
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(5, 5, 5, 5)
                }, 0, 10, 0, 1);

                // Cards 1 to 3 share column 1. Left margins of 2, 15 and 28, with equal negative
                // right margins, shift each card sideways without shrinking it, so they overlap in
                // a fan.
                clubGrid.Children.Add(CreateCardImage("MyCard1", new Thickness(2, 0, -2, 0), null), 1, 0);

                var secondCard = CreateCardImage("MyCard2", new Thickness(15, 0, -15, 0), null);
                secondCard.IsVisible = true;
                clubGrid.Children.Add(secondCard, 1, 0);

                var thirdCard = CreateCardImage("MyCard3", new Thickness(28, 0, -28, 0), null);
                thirdCard.IsVisible = true;
                clubGrid.Children.Add(thirdCard, 1, 0);

                var fourthCard = CreateCardImage("MyCard4", new Thickness(1.5, 0, -1.5, 0), null);
                // TranslationX is applied after layout, pulling cards 4 and 5 a further 12 units
                // left.
                fourthCard.TranslationX = -12;
                clubGrid.Children.Add(fourthCard, 2, 0);

                var fifthCard = CreateCardImage("MyCard5", new Thickness(14.5, 0, -14.5, 0), null);
                fifthCard.TranslationX = -12;
                clubGrid.Children.Add(fifthCard, 2, 0);

                // Cards 6 and 7 get no translation and use uneven margins, for example 22 left and
                // -35 right.
                clubGrid.Children.Add(CreateCardImage("MyCard6", new Thickness(18.5, 0, -14.5, 0), null), 2, 0);
                clubGrid.Children.Add(CreateCardImage("MyCard7", new Thickness(22, 0, -35, 0), null), 2, 0);

                // When no converter was found, the binding passes the value through unconverted.
                clubGrid.Children.Add(CreateCardImage("OpenCard1", new Thickness(0), cardConverter), 4, 0);
                clubGrid.Children.Add(CreateCardImage("OpenCard2", new Thickness(0), cardConverter), 5, 0);
                clubGrid.Children.Add(CreateCardImage("OpenCard3", new Thickness(0), cardConverter), 6, 0);
                clubGrid.Children.Add(CreateCardImage("OpenCard4", new Thickness(0), cardConverter), 7, 0);
                clubGrid.Children.Add(CreateCardImage("OpenCard5", new Thickness(0), cardConverter), 8, 0);

                var handNumberLabel = CreateHandLabel(Color.White, LayoutOptions.Start, LayoutOptions.Start, new Thickness(10, 5, 0, 0));
                // A HandNumber of 42 shows as "Hands ID: 42".
                handNumberLabel.SetBinding(Label.TextProperty, new Binding("HandNumber", stringFormat: "Hands ID: {0}"));
                clubGrid.Children.Add(handNumberLabel, 0, 10, 0, 1);

                var playerNameLabel = CreateHandLabel(Color.White, LayoutOptions.End, LayoutOptions.Start, new Thickness(10, 0, 0, 6));
                playerNameLabel.SetBinding(Label.TextProperty, new Binding("PlayerName"));
                clubGrid.Children.Add(playerNameLabel, 0, 6, 0, 1);

                var centerLabel = CreateHandLabel(Color.White, LayoutOptions.End, LayoutOptions.Center, new Thickness(0, 0, 0, 5));
                // The centre and end labels get fixed empty text and no binding.
                centerLabel.Text = "";
                clubGrid.Children.Add(centerLabel, 0, 10, 0, 1);

                var endLabel = CreateHandLabel(Color.FromRgb(245, 99, 96), LayoutOptions.End, LayoutOptions.End, new Thickness(0, 0, 10, 5));
                endLabel.Text = "";
                clubGrid.Children.Add(endLabel, 0, 10, 0, 1);

                cell.View = clubGrid;
                return cell;
            });
        }

        private IValueConverter FindCardConverter() {
            object converter;
            // Page resources are checked first. Application resources are checked only if the page
            // has no entry and an application exists.
            if (!Resources.TryGetValue("cardConverter", out converter) && Application.Current != null)
                Application.Current.Resources.TryGetValue("cardConverter", out converter);
            // The as cast yields null when no entry exists or it is not an IValueConverter.
            return converter as IValueConverter;
        }

        private static Image CreateCardImage(string path, Thickness margin, IValueConverter converter) {
            var card = new Image {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 33,
                HeightRequest = 46,
                Margin = margin
            };
            // The path names a property on the row's data item, for example "MyCard1".
            card.SetBinding(Image.SourceProperty, new Binding(path, converter: converter));
            return card;
        }

        private static Label CreateHandLabel(Color textColor, LayoutOptions vertical, LayoutOptions horizontal, Thickness margin) {
            return new Label {
                TextColor = textColor,
                FontSize = 8,
                VerticalOptions = vertical,
                HorizontalOptions = horizontal,
                Margin = margin
            };
        }
    }
}
