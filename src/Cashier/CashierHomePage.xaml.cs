using MimeZo.Resources;
using MimeZo.Utilities;
using MimeZo.UtilityClasses;
using Xamarin.Essentials;
using System.Drawing;

using Xamarin.Forms;
using MimeZo.Models;
using MimeZo.Views.CommanPages;
using MimeZo.Views.PlayPoker;
using MimeZo.Controls.CustomControls;
using MimeZo.Resx;
using Plugin.Multilingual;
using MimeZo.Views.Payment;

namespace MimeZo.Views.Cashier
{
    public partial class CashierHomePage : ContentPage
    {
        public CashierHomePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the row for one transaction: amount in the left half, converted date in the right
        /// half, and a one-unit divider along the bottom spanning both columns.
        /// </summary>
        private DataTemplate CreateTransactionItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Margin = new Thickness(5)
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var amountLabel = new Label
                {
                    TextColor = Xamarin.Forms.Color.White,
                    FontSize = 12,
                    Margin = new Thickness(20, 0, 0, 0)
                };
                Grid.SetRow(amountLabel, 0);
                Grid.SetColumn(amountLabel, 0);
                // "{0:0.00}" always shows two decimals and no grouping, so 1234.5 shows as
                // "1234.50".
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "{0:0.00}"));
                grid.Children.Add(amountLabel);

                var dateLabel = new Label
                {
                    FontSize = 12,
                    TextColor = Xamarin.Forms.Color.White
                };
                Grid.SetColumn(dateLabel, 1);
                // The converter runs before stringFormat, so the format applies to the converted
                // value. The backslash keeps the colon between hours and minutes literal, giving
                // for example "Mar 05, 2024 - 03:07 PM".
                dateLabel.SetBinding(Label.TextProperty, new Binding(
                    "TransDate",
                    converter: (IValueConverter)FindStaticResource("utcdateTimeToDateConverter"),
                    stringFormat: "{0:MMM dd, yyyy - hh\\:mm tt}"));
                grid.Children.Add(dateLabel);

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = (Xamarin.Forms.Color)FindStaticResource("DarkBackgroundColor"),
                    VerticalOptions = LayoutOptions.End
                };
                Grid.SetColumnSpan(separator, 2);
                grid.Children.Add(separator);

                return grid;
            });
        }

        /// <summary>
        /// Looks in the page's own resources first and falls back to the application resources. If
        /// the key is in neither, the indexer throws, so the template fails when a row is created.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
