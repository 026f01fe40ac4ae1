/*
 * Builds the cell for one player row in a tournament's game details list. The cell holds a
 * five-column, four-row grid with an avatar background, a bound profile image and six labels bound
 * to the row's binding context. Each call to LoadDataTemplate creates a fresh cell with its own
 * name scope, so rows never share controls or registered names. Converters are fetched through
 * FindResource while the cell is built, so a missing converter key makes the whole row fail to
 * build.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using Xamarin.Forms;
using MimeZo.NativeControls;

namespace MimeZo.Views.GlobalTournaments {
    public partial class TournamentGameDetails : global::Xamarin.Forms.ContentPage {

        private sealed partial class PlayerRowTemplate {

            internal object LoadDataTemplate() {
                NativeViewCell cell = new NativeViewCell();
                Xamarin.Forms.Internals.NameScope nameScope = new Xamarin.Forms.Internals.NameScope();
                // The scope is attached to this cell alone, so every row can register the same
                // avatar name without clashing with other rows.
                Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);

                Grid grid = new Grid();
                grid.ColumnSpacing = 0d;
                grid.RowSpacing = 0d;
                grid.BackgroundColor = new Color(0.12941177189350128, 0.12941177189350128, 0.12941177189350128, 1d);
                grid.Margin = new Thickness(0d, 4d, 0d, 4d);
                grid.Padding = new Thickness(0d);

                // Star widths are relative, and 2+15+38+44+1 totals 100. The avatar column gets
                // 15% of the row width, the two text columns 38% and 44%, and the outer columns
                // are thin gutters.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(38, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                // The fixed heights add up to 65 units per row. Only the avatar and profile image,
                // which span all four rows, reach the last 5-unit row, so it acts as spacing below
                // the third text line.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });

                Color detailColor = new Color(0.6784313917160034, 0.686274528503418, 0.6823529601097107, 1d);

                Image ProfileAvatar = new Image();
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("BG_PlayerAvatar", ProfileAvatar);
                // The registered name is copied into StyleId only when nothing has set one yet, so
                // an existing StyleId is kept.
                if (ProfileAvatar.StyleId == null) {
                    ProfileAvatar.StyleId = "BG_PlayerAvatar";
                }
                Grid.SetRow(ProfileAvatar, 0);
                Grid.SetRowSpan(ProfileAvatar, 4);
                Grid.SetColumn(ProfileAvatar, 1);
                // The string is turned into an image source that stays behind the profile image as
                // its backdrop.
                ProfileAvatar.Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("AvatarBg");
                ProfileAvatar.HorizontalOptions = LayoutOptions.CenterAndExpand;
                ProfileAvatar.VerticalOptions = LayoutOptions.CenterAndExpand;
                grid.Children.Add(ProfileAvatar);

                // It shares the avatar's cell and is added after it, so it draws on top.
                // ProfileImageURL reaches it through the SetProfileImage converter.
                NativeProfileImage ProfileImage = new NativeProfileImage();
                Grid.SetRow(ProfileImage, 0);
                Grid.SetRowSpan(ProfileImage, 4);
                Grid.SetColumn(ProfileImage, 1);
                ProfileImage.SetBinding(Image.SourceProperty, new Binding("ProfileImageURL", converter: (IValueConverter)FindResource("SetProfileImage")));
                grid.Children.Add(ProfileImage);

                Label NameLbl = new Label();
                Grid.SetRow(NameLbl, 0);
                Grid.SetColumn(NameLbl, 2);
                Grid.SetColumnSpan(NameLbl, 2);
                NameLbl.SetBinding(Label.TextProperty, new Binding("Players"));
                // The name's colour is derived from the Chips value through the WinnerTextColor
                // converter, not from the name itself.
                NameLbl.SetBinding(Label.TextColorProperty, new Binding("Chips", converter: (IValueConverter)FindResource("WinnerTextColor")));
                NameLbl.HorizontalTextAlignment = TextAlignment.Start;
                NameLbl.VerticalTextAlignment = TextAlignment.End;
                // The converter parses "15" into a font of size 15.
                NameLbl.SetValue(Label.FontProperty, new FontTypeConverter().ConvertFromInvariantString("15"));
                NameLbl.Margin = new Thickness(5d, 0d, 0d, 0d);
                NameLbl.LineBreakMode = LineBreakMode.NoWrap;
                grid.Children.Add(NameLbl);

                Label PayoutLbl = new Label();
                Grid.SetRow(PayoutLbl, 0);
                Grid.SetColumn(PayoutLbl, 3);
                // The format wraps the bound value, so a TicketPayout of 250 shows as "Payout :
                // 250".
                PayoutLbl.SetBinding(Label.TextProperty, new Binding("TicketPayout", stringFormat: "Payout : {0}"));
                PayoutLbl.TextColor = detailColor;
                PayoutLbl.FontSize = 11d;
                PayoutLbl.VerticalTextAlignment = TextAlignment.End;
                PayoutLbl.Margin = new Thickness(5d, 0d, 0d, 0d);
                PayoutLbl.HorizontalTextAlignment = TextAlignment.Start;
                grid.Children.Add(PayoutLbl);

                Label RankingLbl = new Label();
                Grid.SetRow(RankingLbl, 1);
                Grid.SetColumn(RankingLbl, 2);
                // Sr is the value shown as the ranking, for example Sr 3 shows as "Ranking: 3".
                RankingLbl.SetBinding(Label.TextProperty, new Binding("Sr", stringFormat: "Ranking: {0}"));
                RankingLbl.TextColor = detailColor;
                RankingLbl.FontSize = 11d;
                RankingLbl.HorizontalTextAlignment = TextAlignment.Start;
                RankingLbl.VerticalTextAlignment = TextAlignment.Center;
                RankingLbl.Margin = new Thickness(5d, 0d, 0d, 0d);
                grid.Children.Add(RankingLbl);

                Label TableNameLbl = new Label();
                Grid.SetRow(TableNameLbl, 1);
                Grid.SetColumn(TableNameLbl, 3);
                TableNameLbl.SetBinding(Label.TextProperty, new Binding("ShowTableId", stringFormat: "Table ID : {0}"));
                TableNameLbl.TextColor = detailColor;
                TableNameLbl.FontSize = 11d;
                TableNameLbl.HorizontalTextAlignment = TextAlignment.Start;
                TableNameLbl.VerticalTextAlignment = TextAlignment.Center;
                TableNameLbl.Margin = new Thickness(5d, 0d, 0d, 0d);
                grid.Children.Add(TableNameLbl);

                Label ChipsLbl = new Label();
                Grid.SetRow(ChipsLbl, 2);
                Grid.SetColumn(ChipsLbl, 2);
                ChipsLbl.SetBinding(Label.TextProperty, new Binding("Chips", stringFormat: "Chips: {0}"));
                ChipsLbl.TextColor = detailColor;
                ChipsLbl.FontSize = 11d;
                ChipsLbl.VerticalTextAlignment = TextAlignment.Center;
                ChipsLbl.Margin = new Thickness(5d, 0d, 0d, 0d);
                grid.Children.Add(ChipsLbl);

                Label BountyLbl = new Label();
                Grid.SetRow(BountyLbl, 2);
                Grid.SetColumn(BountyLbl, 3);
                BountyLbl.SetBinding(Label.TextProperty, new Binding("Bounty", stringFormat: "Bounty: {0}"));
                BountyLbl.TextColor = detailColor;
                BountyLbl.FontSize = 11d;
                BountyLbl.HorizontalTextAlignment = TextAlignment.Start;
                BountyLbl.VerticalTextAlignment = TextAlignment.Center;
                BountyLbl.Margin = new Thickness(5d, 0d, 0d, 0d);
                // Visibility follows IsBounty, so when it is false the third line of column 3
                // stays empty.
                BountyLbl.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBounty"));
                grid.Children.Add(BountyLbl);

                // The grid becomes the cell's view only after all of its children have been added.
                cell.View = grid;
                return cell;
            }

            /// <summary>
            /// Resolves a resource key in a fixed order: the elements in parentValues first, then
            /// the application's resources. If neither has the key, it throws rather than returning
            /// null, so callers can cast the result without a null check.
            /// </summary>
            private object FindResource(string key) {
                // When parentValues is null, the parent search is skipped and only the application
                // resources are checked.
                if (parentValues != null) {
                    foreach (object parent in parentValues) {
                        VisualElement element = parent as VisualElement;
                        object value;
                        // Entries that are not visual elements, or that have no resources, are
                        // skipped. The first parent that holds the key wins, so an earlier parent
                        // overrides a later one and the application resources.
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value)) {
                            return value;
                        }
                    }
                }
                object appValue;
                // Both the current application and its resources are checked for null before the
                // lookup, so a missing application leads to the exception below instead of a null
                // dereference.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out appValue)) {
                    return appValue;
                }
                // The message includes the key, which shows which converter lookup failed while
                // the row was being built.
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}

#pragma warning restore 1591
