/*
 * Builds, in code, the visual row used for each table in a tournament game details list.
 * LoadDataTemplate creates a fresh two-row, ten-column Grid on every call and places a table
 * image, a seated marker, a table id, a player count, a chip total and a level into it. It then
 * wraps the grid in a RippleViewCell and returns it. The text values and the seated marker's
 * visibility come from bindings by property name, so they resolve against whatever item the cell's
 * binding context is set to. The method keeps no state between calls.
 */
namespace MimeZo.Views.GlobalTournaments {
    using System;
    using Xamarin.Forms;
    
    
    public partial class TournamentGameDetails : global::Xamarin.Forms.ContentPage, global::System.IDisposable {
        
        private sealed partial class TableRowTemplate
        {
            
            /// <summary>
            /// Returns the finished cell typed as object. Each call constructs every element anew,
            /// so rows never share controls. All layout values are fixed here; only the bound
            /// properties vary per item.
            /// </summary>
            internal object LoadDataTemplate()
            {
                global::MimeZo.NativeControls.RippleViewCell cell;
                global::Xamarin.Forms.Grid grid;
                global::Xamarin.Forms.ColumnDefinition column1 = new global::Xamarin.Forms.ColumnDefinition();
                global::Xamarin.Forms.ColumnDefinition column2 = new global::Xamarin.Forms.ColumnDefinition();
                global::Xamarin.Forms.ColumnDefinition column3 = new global::Xamarin.Forms.ColumnDefinition();
                global::Xamarin.Forms.ColumnDefinition column4 = new global::Xamarin.Forms.ColumnDefinition();
                global::Xamarin.Forms.ColumnDefinition column5 = new global::Xamarin.Forms.ColumnDefinition();
                global::Xamarin.Forms.ColumnDefinition column6 = new global::Xamarin.Forms.ColumnDefinition();
                global::Xamarin.Forms.ColumnDefinition column7 = new global::Xamarin.Forms.ColumnDefinition();
                global::Xamarin.Forms.ColumnDefinition column8 = new global::Xamarin.Forms.ColumnDefinition();
                global::Xamarin.Forms.ColumnDefinition column9 = new global::Xamarin.Forms.ColumnDefinition();
                global::Xamarin.Forms.ColumnDefinition column10 = new global::Xamarin.Forms.ColumnDefinition();
                // Two fixed rows split the row content into an upper and lower line. Only the chip
                // and level elements use a single row; every other child spans both.
                global::Xamarin.Forms.RowDefinition row1 = new global::Xamarin.Forms.RowDefinition();
                global::Xamarin.Forms.RowDefinition row2 = new global::Xamarin.Forms.RowDefinition();
                global::Xamarin.Forms.Image tableImage = new global::Xamarin.Forms.Image();
                global::Xamarin.Forms.Image seatedImage = new global::Xamarin.Forms.Image();
                global::Xamarin.Forms.Label tableIdLabel = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Image profileImage = new global::Xamarin.Forms.Image();
                global::Xamarin.Forms.Label countLabel = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Image chipImage = new global::Xamarin.Forms.Image();
                global::Xamarin.Forms.Label chipsLabel = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Label levelLabel = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Image arrowImage = new global::Xamarin.Forms.Image();
                // Zero row and column spacing means column widths come only from the star ratios,
                // with no gaps between them.
                grid = new global::Xamarin.Forms.Grid();
                cell = new global::MimeZo.NativeControls.RippleViewCell();
                grid.ColumnSpacing = 0;
                grid.RowSpacing = 0;
                // Equal red, green and blue channels give a neutral gray at full opacity, filling
                // the whole row behind the children.
                grid.BackgroundColor = new global::Xamarin.Forms.Color(0.12941177189350128, 0.12941177189350128, 0.12941177189350128, 1);
                // Thickness order is left, top, right, bottom, so each row gets 4 units above and
                // below. Between two stacked rows this gives an 8-unit gap.
                grid.Margin = new global::Xamarin.Forms.Thickness(0, 4, 0, 4);
                grid.Padding = new global::Xamarin.Forms.Thickness(0);
                // Star widths total 2+25+5+8+8+5+25+20+5+2 = 105. On a 420-unit-wide row each star
                // is 4 units, so column 0 gets 8 and column 1 gets 100.
                column1.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("2*");
                grid.ColumnDefinitions.Add(column1);
                column2.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("25*");
                grid.ColumnDefinitions.Add(column2);
                column3.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("5*");
                grid.ColumnDefinitions.Add(column3);
                column4.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("8*");
                grid.ColumnDefinitions.Add(column4);
                column5.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("8*");
                grid.ColumnDefinitions.Add(column5);
                column6.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("5*");
                grid.ColumnDefinitions.Add(column6);
                column7.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("25*");
                grid.ColumnDefinitions.Add(column7);
                // With the same 420-unit example, column 7 gets 80 units and column 8, which holds
                // the arrow, gets 20.
                column8.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("20*");
                grid.ColumnDefinitions.Add(column8);
                column9.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("5*");
                grid.ColumnDefinitions.Add(column9);
                column10.Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("2*");
                grid.ColumnDefinitions.Add(column10);
                // A plain number converts to an absolute height, so the two rows total 60 units
                // regardless of content. Taller text or images are clipped or squeezed rather than
                // growing the row.
                row1.Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("30");
                grid.RowDefinitions.Add(row1);
                row2.Height = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("30");
                grid.RowDefinitions.Add(row2);
                // The table image, seated marker and table id label all occupy column 1 across
                // both rows. Children added later draw on top, so the id text sits over the table
                // image.
                tableImage.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                tableImage.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 2);
                tableImage.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                tableImage.Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Tournamenttable");
                tableImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                tableImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                grid.Children.Add(tableImage);
                // Shares the table image's cell. End and Start place this fixed 15x15 image at the
                // top-right corner of that column instead of centering it.
                seatedImage.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                seatedImage.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 2);
                seatedImage.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                seatedImage.Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("RunningTurney");
                seatedImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End;
                seatedImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start;
                // Visibility is bound, so the marker only shows when the bound item's
                // IsPlayerSeated evaluates true. The table image beneath stays visible either way.
                seatedImage.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, "IsPlayerSeated");
                seatedImage.WidthRequest = 15;
                seatedImage.HeightRequest = 15;
                grid.Children.Add(seatedImage);
                // Added after both images, so the bound TableID text is drawn above them.
                tableIdLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                tableIdLabel.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 2);
                tableIdLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                // The 10-point size is smaller than the 14 used by the other labels, keeping the
                // id inside the table graphic.
                tableIdLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("10"));
                tableIdLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "TableID");
                tableIdLabel.TextColor = global::Xamarin.Forms.Color.White;
                tableIdLabel.VerticalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center");
                tableIdLabel.HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center");
                // A 3-unit left and 5-unit bottom margin shrink the label's box. Centered text
                // therefore shifts about 1.5 units right and 2.5 units up relative to the image
                // center.
                tableIdLabel.Margin = new global::Xamarin.Forms.Thickness(3, 0, 0, 5);
                grid.Children.Add(tableIdLabel);
                // Column 2 (5*) holds only this image. StartAndExpand pins it to the left edge,
                // next to the count that follows.
                profileImage.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                profileImage.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 2);
                profileImage.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
                profileImage.Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("ProfileTourney");
                profileImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
                profileImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                grid.Children.Add(profileImage);
                // Spans columns 3 and 4, which together have 16 of the 105 stars. The bound Cnt
                // text starts 4 units in from the profile image.
                countLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                countLabel.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 2);
                countLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 3);
                // This label has no NoWrap setting, unlike the chip and level labels. Long text
                // here follows the label's default line breaking.
                countLabel.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
                countLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("14"));
                countLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "Cnt");
                countLabel.TextColor = global::Xamarin.Forms.Color.White;
                countLabel.VerticalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center");
                countLabel.HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start");
                countLabel.Margin = new global::Xamarin.Forms.Thickness(4, 0, 0, 0);
                grid.Children.Add(countLabel);
                // The chip icon uses only the upper row of column 5. The level label takes over
                // column 5 in the lower row.
                chipImage.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                chipImage.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 5);
                chipImage.Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("chip");
                chipImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                chipImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                // A +2 top and −2 bottom margin moves the icon 2 units down toward the row
                // boundary, matching the chips label beside it.
                chipImage.Margin = new global::Xamarin.Forms.Thickness(0, 2, 0, -2);
                grid.Children.Add(chipImage);
                // Spans columns 6 and 7 (25* + 20* = 45 stars), the widest text area in the row.
                // On the 420-unit example that is 180 units.
                chipsLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                chipsLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 6);
                chipsLabel.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
                chipsLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("14"));
                chipsLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "TTChips");
                chipsLabel.TextColor = global::Xamarin.Forms.Color.White;
                chipsLabel.VerticalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center");
                chipsLabel.HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start");
                // Uses the same 2-unit downward shift as the chip icon, so icon and amount share a
                // baseline.
                chipsLabel.Margin = new global::Xamarin.Forms.Thickness(4, 2, 0, -2);
                // NoWrap keeps a long chip total on one line inside the fixed 30-unit row instead
                // of breaking onto a clipped second line.
                chipsLabel.LineBreakMode = global::Xamarin.Forms.LineBreakMode.NoWrap;
                grid.Children.Add(chipsLabel);
                // Lower row, spanning columns 5 to 7. It starts under the chip icon rather than
                // under the chips text, giving it 30 of the 105 stars.
                levelLabel.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
                levelLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 5);
                levelLabel.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
                levelLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("14"));
                levelLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "CurrentLevel");
                levelLabel.TextColor = global::Xamarin.Forms.Color.White;
                levelLabel.VerticalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center");
                levelLabel.HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start");
                levelLabel.Margin = new global::Xamarin.Forms.Thickness(4, -2, 0, 2);
                levelLabel.LineBreakMode = global::Xamarin.Forms.LineBreakMode.NoWrap;
                grid.Children.Add(levelLabel);
                // Column 8 spans both rows. Center options keep the arrow at its natural size in
                // the middle of that 20* column.
                arrowImage.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                arrowImage.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 2);
                arrowImage.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 8);
                arrowImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                arrowImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                arrowImage.Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("IconrightArrow");
                grid.Children.Add(arrowImage);
                // The grid becomes the cell's entire content. Its children inherit the cell's
                // binding context, which is how the string paths above find their values.
                cell.View = grid;
                return cell;
            }
        }
    }
}
