/*
 * Builds, in code, one row of a hand-history list as a single-row, six-column grid. Each cell
 * binds to a property of the row's binding context: position, nickname, action, amount and credit.
 * Each view is placed, bound through the converter GetConverter returns for a key, and added
 * before the grid is returned. No binding context is set here, so values appear only once the
 * caller assigns one.
 */
using System;
using MimeZo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : PopupPage, IDisposable
    {        
        /// <summary>
        /// Builds a fresh, unshared view tree on every call, so each row gets its own controls and
        /// bindings.
        /// </summary>
        private View CreatePlayerActionRow()
        {
            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = new Thickness(4)
            };
            // Uses a fixed 20-unit row height, and every label uses FontSize 12, so content taller
            // than that may be clipped.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            // The star weights 15, 35, 15, 15, 10 and 10 add up to 100, so each column gets that
            // percentage of the width left after padding. For example, 300 wide minus 8 of padding
            // leaves 292, giving the nickname column 102.2.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });

            var positionImage = new Image
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetRow(positionImage, 0);
            Grid.SetColumn(positionImage, 0);
            // Binds the Image source to PlayerPosition, mapped through the converter returned for
            // the key HHPlayerPosition.
            positionImage.SetBinding(Image.SourceProperty, new Binding("PlayerPosition", converter: GetConverter("HHPlayerPosition")));
            grid.Children.Add(positionImage);

            var nicknameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 12
            };
            Grid.SetRow(nicknameLabel, 0);
            Grid.SetColumn(nicknameLabel, 1);
            // The colour comes from ActionType, not from the nickname. The amount and credit
            // labels use the same converter, so all three labels share one colour per action.
            nicknameLabel.SetBinding(Label.TextColorProperty, new Binding("ActionType", converter: GetConverter("HHWinnerTextColor")));
            nicknameLabel.SetBinding(Label.TextProperty, new Binding("Nickname"));
            grid.Children.Add(nicknameLabel);

            var actionImage = new Image
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetRow(actionImage, 0);
            Grid.SetColumn(actionImage, 2);
            actionImage.SetBinding(Image.SourceProperty, new Binding("ActionType", converter: GetConverter("HHPlayerAction")));
            grid.Children.Add(actionImage);

            var amountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 12
            };
            Grid.SetRow(amountLabel, 0);
            Grid.SetColumn(amountLabel, 3);
            // Spans columns 3 and 4. This shares column 4 with the credit label, which starts
            // there, but start versus end alignment keeps the two at opposite edges.
            Grid.SetColumnSpan(amountLabel, 2);
            // The converter runs first and the format applies to its output. The format 0.## keeps
            // at most two decimals for a numeric value, e.g. 12.345 becomes 12.35.
            amountLabel.SetBinding(Label.TextProperty, new Binding("ActionAmount", converter: GetConverter("BigNumberToKMBConverter"), stringFormat: "{0:0.##}"));
            amountLabel.SetBinding(Label.TextColorProperty, new Binding("ActionType", converter: GetConverter("HHWinnerTextColor")));
            grid.Children.Add(amountLabel);

            var creditLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 5, 0),
                FontSize = 12
            };
            Grid.SetRow(creditLabel, 0);
            Grid.SetColumn(creditLabel, 4);
            Grid.SetColumnSpan(creditLabel, 2);
            // Shows the credit after the action, right-aligned with a 5-unit right margin.
            creditLabel.SetBinding(Label.TextProperty, new Binding("PlayerCurrentCredit", converter: GetConverter("BigNumberToKMBConverter"), stringFormat: "{0:0.##}"));
            creditLabel.SetBinding(Label.TextColorProperty, new Binding("ActionType", converter: GetConverter("HHWinnerTextColor")));
            grid.Children.Add(creditLabel);

            return grid;
        }
    }
}
