/*
 * Builds the visual tree for one tournament row in the lobby list. CreateTournamentCell wraps a
 * four-column, three-row grid in a RippleViewCell, and TournamentItemTemplate hands that cell back
 * through LoadDataTemplate. Most child views bind by path to the row's BindingContext, while the
 * fixed artwork binds to AnimationCLS images given as the binding source. Converters are looked up
 * by key through FindStaticResource, so those keys must exist in the page's or the application's
 * resources before any row is built.
 */
using System;
using System.Collections.Generic;
using MimeZo.UtilityClasses;
using Xamarin.Forms;
using MimeZo.LanguageHelpers;
using MimeZo.NativeControls;
using Xamarin.Forms.Internals;

namespace MimeZo.Views.Home
{
    public partial class HomeLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// The tournament row template's loader, in the form the XAML compiler gives it: each row
        /// is built by CreateTournamentCell.
        /// </summary>
        sealed class TournamentItemTemplate
        {
            internal object[] parentValues;
            internal HomeLobby root;

            /// <summary>
            /// Needs root set beforehand; every call builds a separate cell, so rows never share
            /// view instances.
            /// </summary>
            internal object LoadDataTemplate() => root.CreateTournamentCell();
        }

        /// <summary>
        /// Looks up a resource by key, first in this page's own Resources and then in the
        /// application-wide Resources, so a page entry wins over an application entry with the same
        /// key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // A missing key therefore surfaces as an exception while a row is being created, not
            // as an empty value.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Makes one small feature badge whose image is fixed and whose visibility follows a
        /// boolean-like property of the row item named by visibilityPath.
        /// </summary>
        private Image CreateFeatureIcon(ImageSource icon, string visibilityPath)
        {
            var image = new Image
            {
                WidthRequest = 15d,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0d, -5d, 0d, 5d)
            };
            // Path "." with an explicit source binds Source to the icon object itself, so the
            // picture does not depend on the row's BindingContext.
            image.SetBinding(Image.SourceProperty, new Binding(".", source: icon));
            image.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath));
            return image;
        }

        /// <summary>
        /// Shared style for the small white 11-point info texts; only the bound path and the margin
        /// differ between callers.
        /// </summary>
        private Label CreateInfoLabel(string path, Thickness margin)
        {
            var label = new Label
            {
                FontSize = 11d,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = margin
            };
            label.SetBinding(Label.TextProperty, new Binding(path));
            return label;
        }

        /// <summary>
        /// Called once per row; the grid is rebuilt each time and all per-row data arrives through
        /// the bindings set below.
        /// </summary>
        private object CreateTournamentCell()
        {
            var cell = new RippleViewCell();
            // Each cell gets its own name scope, so names inside one row cannot clash with those
            // of another row.
            NameScope.SetNameScope(cell, new NameScope());

            var grid = new Grid
            {
                RowSpacing = 1d,
                ColumnSpacing = 0d
            };
            // Star widths split the row proportionally: on a 400-unit-wide row the columns get
            // 180, 100, 60 and 60 units.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
            // Row 0 has zero height, so visible content sits in the two 30-unit rows 1 and 2.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });

            var background = new Image
            {
                Opacity = 0.5,
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(background, 0);
            Grid.SetRow(background, 1);
            // Spanning rows 1–2 and all four columns puts the half-transparent backdrop behind the
            // whole visible row.
            Grid.SetRowSpan(background, 2);
            Grid.SetColumnSpan(background, 4);
            background.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.newrowbg));
            grid.Children.Add(background);

            var tourName = new Label
            {
                FontSize = 15d,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5d, 5d, 0d, 0d)
            };
            tourName.SetBinding(Label.TextProperty, new Binding("TourName"));
            // The name's colour comes from the item's ColorCode passed through the
            // TourneyNameColor converter.
            tourName.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: (IValueConverter)FindStaticResource("TourneyNameColor")));
            Grid.SetRow(tourName, 1);
            Grid.SetColumn(tourName, 0);
            grid.Children.Add(tourName);

            var features = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5d, 0d, 0d, 0d)
            };
            Grid.SetRow(features, 2);
            Grid.SetColumn(features, 0);

            var gameType = new Image
            {
                WidthRequest = 35d,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0d, -5d, 0d, 5d)
            };
            gameType.SetBinding(Image.SourceProperty, new Binding("ShowGameType"));
            features.Children.Add(gameType);
            // Badges appear left to right in this order after the game-type image; hidden ones
            // take no space in the horizontal stack.
            features.Children.Add(CreateFeatureIcon(AnimationCLS.Image_LateReg, "IsLateReg"));
            features.Children.Add(CreateFeatureIcon(AnimationCLS.Image_Private, "IsPassword"));
            features.Children.Add(CreateFeatureIcon(AnimationCLS.Image_Turbo, "IsTourbo"));
            features.Children.Add(CreateFeatureIcon(AnimationCLS.Image_Fast, "IsFast"));
            features.Children.Add(CreateFeatureIcon(AnimationCLS.Image_Reentry, "IsReEntry"));
            features.Children.Add(CreateFeatureIcon(AnimationCLS.Image_Bounty, "IsBounty"));
            grid.Children.Add(features);

            var startTime = new Label
            {
                FontSize = 11d,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                Margin = new Thickness(0d, 5d, 0d, -5d)
            };
            Grid.SetColumn(startTime, 2);
            Grid.SetColumnSpan(startTime, 2);
            Grid.SetRow(startTime, 1);
            // StartAndTime is shown through the UTCTimeConverter resource; the label spans the
            // last two columns.
            startTime.SetBinding(Label.TextProperty, new Binding("StartAndTime", converter: (IValueConverter)FindStaticResource("UTCTimeConverter")));
            grid.Children.Add(startTime);

            var cupIcon = new Image
            {
                WidthRequest = 15d,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0d, 5d, 0d, -5d)
            };
            Grid.SetColumn(cupIcon, 1);
            Grid.SetRow(cupIcon, 1);
            cupIcon.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_Cup));
            grid.Children.Add(cupIcon);

            // The left margin of 16 and right of -16 slide the text just past the 15-wide cup icon
            // that shares column 1, row 1, without narrowing it.
            var winningAmount = CreateInfoLabel("WinningAmt", new Thickness(16d, 5d, -16d, -5d));
            Grid.SetColumn(winningAmount, 1);
            Grid.SetRow(winningAmount, 1);
            grid.Children.Add(winningAmount);

            // Buy-in sits under the prize in column 1, row 2, with the same sideways offset.
            var buyIn = CreateInfoLabel("BuyInPts", new Thickness(16d, -5d, -16d, 5d));
            Grid.SetColumn(buyIn, 1);
            Grid.SetRow(buyIn, 2);
            grid.Children.Add(buyIn);

            var userIcon = new Image
            {
                WidthRequest = 15d,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0d, -5d, 0d, 5d)
            };
            Grid.SetColumn(userIcon, 2);
            Grid.SetRow(userIcon, 2);
            userIcon.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_User));
            grid.Children.Add(userIcon);

            // Player count follows the same pattern as the prize, sitting beside the user icon in
            // column 2, row 2.
            var players = CreateInfoLabel("Players", new Thickness(16d, -5d, -16d, 5d));
            Grid.SetColumn(players, 2);
            Grid.SetRow(players, 2);
            grid.Children.Add(players);

            // The status image spans both visible rows in the last column and is bottom-aligned,
            // then raised 10 units by its margin.
            var status = new Image
            {
                HeightRequest = 22d,
                WidthRequest = 22d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(5d, -10d, 5d, 10d)
            };
            Grid.SetColumn(status, 3);
            Grid.SetRow(status, 1);
            Grid.SetRowSpan(status, 2);
            // The item's Status value passes through the InverseBoolConverter resource before
            // reaching Source.
            status.SetBinding(Image.SourceProperty, new Binding("Status", converter: (IValueConverter)FindStaticResource("InverseBoolConverter")));
            grid.Children.Add(status);

            // The grid becomes the cell's content, and the cell is what the template returns for
            // the row.
            cell.View = grid;
            return cell;
        }
    }
}
