/*
 * Builds the layout for one hand history entry in a popup: a two-row grid whose top row shows the
 * stage name, up to five card images, a hand strength text and an amount, and whose bottom row
 * repeats one action row per item. Every visual is data-bound, so one built cell can show any
 * entry it is given. CreateFaceCardImage places the card images, and GetConverter resolves each
 * named converter, checking page resources before application resources.
 */
using System;
using MimeZo.CustomControls;
using MimeZo.NativeControls;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
	public partial class PlayerHandHistory : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
	{
		// Builds one hand history entry: a header row for the game stage and a list of its actions.
		private object LoadHandHistoryTemplate()
		{
			var grid = new Grid
			{
				Padding = new Thickness(0),
				ColumnSpacing = 0,
				RowSpacing = 0
			};
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			// The star weights add up to 100, so each one is a percentage of the width; for
			// example, column 1 gets 24%. Columns 0 and 11 (1% each) are side margins, and columns
			// 5 and 7 (1% each) are thin gaps between cards.
			double[] columnWidths = { 1, 24, 10, 10, 10, 1, 10, 1, 10, 12, 10, 1 };
			foreach (double width in columnWidths)
			{
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) });
			}

			var actionsView = new RepeaterView();
			Grid.SetRow(actionsView, 1);
			Grid.SetColumn(actionsView, 1);
			Grid.SetColumnSpan(actionsView, 11);
			// Each item in the entry's GHH collection becomes one stacked row built by
			// CreatePlayerActionRow, spanning columns 1 to 11 beneath the header.
			actionsView.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("GHH"));
			actionsView.SetValue(RepeaterView.NoOfColumnsProperty, "1");
			actionsView.IsVisible = true;
			actionsView.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreatePlayerActionRow));
			grid.Children.Add(actionsView);

			// The background is added before the other row-0 children so it draws behind them. It
			// uses the same converter and parameter "0" as the amount label, so both are shown or
			// hidden together.
			var headerBackground = new BoxView
			{
				BackgroundColor = Color.FromRgb(38, 38, 50)
			};
			Grid.SetRow(headerBackground, 0);
			Grid.SetColumn(headerBackground, 1);
			Grid.SetColumnSpan(headerBackground, 11);
			headerBackground.SetBinding(VisualElement.IsVisibleProperty, new Binding("GameStatus", converter: GetConverter("HHHidePreflop"), converterParameter: "0"));
			grid.Children.Add(headerBackground);

			var gameStatusLabel = new Label
			{
				IsVisible = true,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.White,
				FontSize = 13,
				Margin = new Thickness(5, 0, 0, 0)
			};
			Grid.SetRow(gameStatusLabel, 0);
			Grid.SetColumn(gameStatusLabel, 1);
			Grid.SetColumnSpan(gameStatusLabel, 3);
			gameStatusLabel.SetBinding(Label.TextProperty, new Binding("GameStatus", converter: GetConverter("HHGameStatus")));
			grid.Children.Add(gameStatusLabel);

			// The cards go in columns 2, 3, 4, 6 and 8, and the second argument tells the
			// converter which card to take from ActionValues. The last two are start-aligned to
			// sit next to the 1% gaps.
			grid.Children.Add(CreateFaceCardImage(2, "0", LayoutOptions.Center));
			grid.Children.Add(CreateFaceCardImage(3, "1", LayoutOptions.Center));
			grid.Children.Add(CreateFaceCardImage(4, "2", LayoutOptions.Center));
			grid.Children.Add(CreateFaceCardImage(6, "3", LayoutOptions.Start));
			grid.Children.Add(CreateFaceCardImage(8, "4", LayoutOptions.Start));

			var handStrengthLabel = new Label
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.FromRgb(240, 240, 30),
				FontSize = 10,
				Margin = new Thickness(5, 0, 0, 0),
				LineBreakMode = LineBreakMode.CharacterWrap
			};
			Grid.SetRow(handStrengthLabel, 0);
			Grid.SetColumn(handStrengthLabel, 3);
			Grid.SetColumnSpan(handStrengthLabel, 6);
			// This label takes its text from the same ActionValues as the card images, and a
			// converter decides whether it shows at all. It spans columns 3 to 8, the same cells
			// as several card images.
			handStrengthLabel.SetBinding(Label.TextProperty, new Binding("ActionValues"));
			handStrengthLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ActionValues", converter: GetConverter("HHHandStrength")));
			grid.Children.Add(handStrengthLabel);

			var actionAmountLabel = new Label
			{
				Margin = new Thickness(0, 0, 5, 0),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				TextColor = Color.White,
				FontSize = 12
			};
			Grid.SetRow(actionAmountLabel, 0);
			Grid.SetColumn(actionAmountLabel, 9);
			Grid.SetColumnSpan(actionAmountLabel, 2);
			// The format keeps at most two decimals and drops trailing zeros, so 12.5 shows as
			// "12.5", 3.456 as "3.46" and 10 as "10".
			actionAmountLabel.SetBinding(Label.TextProperty, new Binding("ActionAmount", stringFormat: "{0:0.##}"));
			actionAmountLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("GameStatus", converter: GetConverter("HHHidePreflop"), converterParameter: "0"));
			grid.Children.Add(actionAmountLabel);

			return new NativeViewCell { View = grid };
		}

		private Image CreateFaceCardImage(int column, string cardIndex, LayoutOptions horizontalOptions)
		{
			var image = new Image
			{
				HeightRequest = 35,
				WidthRequest = 30,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = horizontalOptions
			};
			Grid.SetRow(image, 0);
			Grid.SetColumn(image, column);
			image.SetBinding(Image.SourceProperty, new Binding("ActionValues", converter: GetConverter("HHFaceCards"), converterParameter: cardIndex));
			return image;
		}

		/// <summary>
		/// A key found in the page's own resources takes precedence. If it is not there, the
		/// application dictionary is read by indexer, which throws if the key is missing. A value
		/// that isn't an IValueConverter fails the cast.
		/// </summary>
		private IValueConverter GetConverter(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return (IValueConverter)value;
			return (IValueConverter)Application.Current.Resources[key];
		}
	}
}
