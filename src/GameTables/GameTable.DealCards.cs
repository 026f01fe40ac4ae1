/*
 * Builds ten identical card images for the deal and stacks them in one cell of MainGridLayout.
 * DealCards creates each image fully transparent and centered, binds its Source to TableDealCard,
 * places it in row 0 (spanning two rows) and column 0, then adds it to the grid. The images are
 * stored in the fields DealCards1 to DealCards10.
 */
using System;
using Xamarin.Forms;
using Plugin.Multilingual;
using System.Resources;
using Xamarin.Forms.Xaml;


namespace MimeZo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        /// <summary>
        /// Each call adds ten new Image children to MainGridLayout and points the ten fields at
        /// them. Images from an earlier call stay in the grid, no longer referenced by these
        /// fields, so a second call leaves twenty card images in the grid.
        /// </summary>
        public void DealCards()
        {
            // Opacity 0 keeps the image in the layout but draws nothing until its Opacity is
            // changed. Zero translation puts it at the centre of its cell, sized 32 by 47.
            this.DealCards1 = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0 };
            // The path is resolved against the image's BindingContext, which it inherits from the
            // grid once added. All ten images therefore show the same TableDealCard source and
            // update together when it changes.
            DealCards1.SetBinding(Image.SourceProperty, "TableDealCard");
            Grid.SetRow(DealCards1, 0);
            // Spanning two rows from row 0 centres the card over both rows, not just the first.
            Grid.SetRowSpan(DealCards1, 2);
            Grid.SetColumn(DealCards1, 0);
            // The image only appears on the page once it is in Children, so this comes after its
            // setup.
            MainGridLayout.Children.Add(this.DealCards1);
            // The second card repeats the first card's settings exactly. Because it is added
            // later, the Grid draws it above DealCards1 in the same cell.
            this.DealCards2 = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0 };
            DealCards2.SetBinding(Image.SourceProperty, "TableDealCard");
            Grid.SetRow(DealCards2, 0);
            Grid.SetRowSpan(DealCards2, 2);
            Grid.SetColumn(DealCards2, 0);
            MainGridLayout.Children.Add(this.DealCards2);
            this.DealCards3 = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0 };
            DealCards3.SetBinding(Image.SourceProperty, "TableDealCard");
            Grid.SetRow(DealCards3, 0);
            Grid.SetRowSpan(DealCards3, 2);
            Grid.SetColumn(DealCards3, 0);
            MainGridLayout.Children.Add(this.DealCards3);
            this.DealCards4 = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0 };
            DealCards4.SetBinding(Image.SourceProperty, "TableDealCard");
            Grid.SetRow(DealCards4, 0);
            Grid.SetRowSpan(DealCards4, 2);
            Grid.SetColumn(DealCards4, 0);
            MainGridLayout.Children.Add(this.DealCards4);
            this.DealCards5 = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0 };
            DealCards5.SetBinding(Image.SourceProperty, "TableDealCard");
            Grid.SetRow(DealCards5, 0);
            Grid.SetRowSpan(DealCards5, 2);
            Grid.SetColumn(DealCards5, 0);
            MainGridLayout.Children.Add(this.DealCards5);
            // Every remaining card repeats the same settings, so all ten share one position and
            // size.
            this.DealCards6 = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0 };
            DealCards6.SetBinding(Image.SourceProperty, "TableDealCard");
            Grid.SetRow(DealCards6, 0);
            Grid.SetRowSpan(DealCards6, 2);
            Grid.SetColumn(DealCards6, 0);
            MainGridLayout.Children.Add(this.DealCards6);
            this.DealCards7 = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0 };
            DealCards7.SetBinding(Image.SourceProperty, "TableDealCard");
            Grid.SetRow(DealCards7, 0);
            Grid.SetRowSpan(DealCards7, 2);
            Grid.SetColumn(DealCards7, 0);
            MainGridLayout.Children.Add(this.DealCards7);
            this.DealCards8 = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0 };
            DealCards8.SetBinding(Image.SourceProperty, "TableDealCard");
            Grid.SetRow(DealCards8, 0);
            Grid.SetRowSpan(DealCards8, 2);
            Grid.SetColumn(DealCards8, 0);
            MainGridLayout.Children.Add(this.DealCards8);
            this.DealCards9 = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0 };
            DealCards9.SetBinding(Image.SourceProperty, "TableDealCard");
            Grid.SetRow(DealCards9, 0);
            Grid.SetRowSpan(DealCards9, 2);
            Grid.SetColumn(DealCards9, 0);
            MainGridLayout.Children.Add(this.DealCards9);
            // As the last one added, DealCards10 sits on top of the stack. While all ten have zero
            // translation, it hides the others if it becomes visible.
            this.DealCards10 = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = 47, WidthRequest = 32, Opacity = 0, TranslationX = 0, TranslationY = 0 };
            DealCards10.SetBinding(Image.SourceProperty, "TableDealCard");
            Grid.SetRow(DealCards10, 0);
            Grid.SetRowSpan(DealCards10, 2);
            Grid.SetColumn(DealCards10, 0);
            // After this line, every one of the ten fields is non-null and refers to an image in
            // MainGridLayout.
            MainGridLayout.Children.Add(this.DealCards10);
        }
    }
}
