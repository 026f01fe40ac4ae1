/*
 * Builds the row layout for the career session list: a native view cell holding a one-row grid of
 * four equal columns that show the start date, session id, hands count and balance of each bound
 * item. The Career constructor passes LoadDataTemplate as the DataTemplate factory and sets
 * parentValues to the page. Value converters are found through FindTemplateResource, which
 * searches parentValues first and then the application's resources.
 */
using MimeZo.NativeControls;
using Xamarin.Forms;

namespace MimeZo.Views.Career
{
    public partial class Career : ContentPage
    {
        private sealed partial class SessionRowTemplate
        {
            /// <summary>
            /// The DataTemplate calls this each time it needs a cell, so every row gets its own
            /// fresh controls and bindings.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new NativeViewCell();

                var grid = new Grid
                {
                    RowSpacing = 0d,
                    ColumnSpacing = 0d,
                    Padding = new Thickness(0d)
                };
                // Four star columns of 25 each split the width equally; for example, a 320-wide
                // row gives 80 to each column.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });

                var dateLabel = new Label
                {
                    TextColor = new Color(1d, 1d, 1d, 1d),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 12d
                };
                // If no converter is found under the key, the cast yields null and the date
                // binding runs with no converter.
                dateLabel.SetBinding(Label.TextProperty, new Binding("StartDate",
                    converter: FindTemplateResource("ReportDateAndTime") as IValueConverter,
                    converterParameter: "Date"));
                Grid.SetRow(dateLabel, 0);
                Grid.SetColumn(dateLabel, 0);
                grid.Children.Add(dateLabel);

                var sessionLabel = new Label
                {
                    TextColor = new Color(1d, 1d, 1d, 1d),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 12d
                };
                // The path must match the item's property name exactly as written, including case,
                // or the label stays empty.
                sessionLabel.SetBinding(Label.TextProperty, new Binding("Sessionid"));
                Grid.SetRow(sessionLabel, 0);
                Grid.SetColumn(sessionLabel, 1);
                grid.Children.Add(sessionLabel);

                var handsLabel = new Label
                {
                    TextColor = new Color(1d, 1d, 1d, 1d),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 14d
                };
                handsLabel.SetBinding(Label.TextProperty, new Binding("HandsCount"));
                Grid.SetRow(handsLabel, 0);
                Grid.SetColumn(handsLabel, 2);
                grid.Children.Add(handsLabel);

                // No TextColor is set here because the color binding below supplies it.
                var balanceLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 12d
                };
                // The same Balance value feeds two bindings: the text is formatted to two decimals
                // (12.5 shows as "12.50") and the color comes from the converter.
                balanceLabel.SetBinding(Label.TextProperty, new Binding("Balance", stringFormat: "{0:0.00}"));
                balanceLabel.SetBinding(Label.TextColorProperty, new Binding("Balance",
                    converter: FindTemplateResource("ReportChipsColor") as IValueConverter));
                Grid.SetRow(balanceLabel, 0);
                Grid.SetColumn(balanceLabel, 3);
                grid.Children.Add(balanceLabel);

                cell.View = grid;
                return cell;
            }

            /// <summary>
            /// Returns the first match in parentValues order, skips entries that are not
            /// VisualElements, and returns null when nothing holds the key.
            /// </summary>
            private object FindTemplateResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        var element = parent as VisualElement;
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                            return value;
                    }
                }

                // This fallback lets a key defined only at application level still resolve.
                if (Application.Current != null && Application.Current.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;

                return null;
            }
        }
    }
}
