/*
 * Builds the visual row shown for each transaction: a ViewCell holding a one-row grid whose labels
 * are bound to the item's TransDate, Amount, TransMode and Source properties. The date label's
 * converter is found by key through FindConverter, which checks the elements held in parentValues
 * first and the application's resources after them.
 */
using Xamarin.Forms;

namespace MimeZo.Views.Cashier;

public partial class CashierHomePage : ContentPage
{
    private sealed partial class TransactionRowTemplate
    {
        /// <summary>
        /// Each call creates a new cell with its own labels, so rows never share views. The
        /// bindings resolve against whatever BindingContext the cell is given.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var dateLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 10.0,
                VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center
            };
            // If FindConverter returns null, the binding runs with no converter and shows
            // TransDate's plain text.
            dateLabel.SetBinding(Label.TextProperty, "TransDate", converter: FindConverter("dateTimeToDateConverter"));

            var amountLabel = new Label
            {
                FontSize = 12.0,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // The format keeps two decimals, so 5 shows as 5.00 and 3.456 as 3.46.
            amountLabel.SetBinding(Label.TextProperty, "Amount", stringFormat: "{0:0.00}");

            var modeLabel = new Label
            {
                FontSize = 12.0,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.StartAndExpand
            };
            modeLabel.SetBinding(Label.TextProperty, "TransMode");

            var sourceLabel = new Label
            {
                FontSize = 12.0,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.StartAndExpand
            };
            sourceLabel.SetBinding(Label.TextProperty, "Source");

            // The six star widths add up to 100, so each one is a percentage of the row width. The
            // outer 1s are thin margins, and the amount column, for example, gets 32 percent.
            return new ViewCell
            {
                View = new Grid
                {
                    ColumnSpacing = 0, RowSpacing = 0, Padding = new Thickness(0),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(32, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(31, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(60) }
                    },
                    Children =
                    {
                        {
                            new Image
                            {
                                // The image and dateLabel share column 1. The label is added after
                                // the image, so it is drawn on top of this background.
                                Source = "date_bg",
                                VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center,
                                WidthRequest = 75.0, HeightRequest = 34.0
                            },
                            1, 0
                        },
                        { dateLabel, 1, 0 },
                        { amountLabel, 2, 0 },
                        { modeLabel, 3, 0 },
                        { sourceLabel, 4, 0 }
                    }
                }
            };
        }

        /// <summary>
        /// Returns the first match for the key. A match that is not an IValueConverter gives null
        /// at once instead of letting the search go on.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            if (parentValues != null)
            {
                foreach (object parent in parentValues)
                {
                    // Entries that are not VisualElements are skipped. The order of parentValues
                    // decides which resource is used when several of them define the key.
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out object value))
                        return value as IValueConverter;
                }
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                return appValue as IValueConverter;

            // Null when no element and no application resource has the key, or when there is no
            // current application.
            return null;
        }
    }
}
