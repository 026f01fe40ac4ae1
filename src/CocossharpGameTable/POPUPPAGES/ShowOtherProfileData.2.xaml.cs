using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using Xamarin.Forms;

namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class ShowOtherProfileData : PopupPage
    {
        /// <summary>
        /// Contains no await, so it runs to completion before returning. Any exception is only
        /// logged, leaving earlier view model values in place.
        /// </summary>
        async Task GetPlayerCodeData()
        {
            try
            {
                if (SettingsImplementationChanges.ObjPlayerNote.ContainsKey(vm.lblUserId))
                {
                    IsExists = true;
                    var note = SettingsImplementationChanges.ObjPlayerNote[vm.lblUserId];
                    vm.NoteColorCode = note.PlayerColorCode;
                    {
                        // An empty colour code means no colour tag, shown as transparent.
                        if (vm.NoteColorCode != "")
                        {
                            vm.PlayerCodeColor = Color.FromHex(vm.NoteColorCode);
                        }
                        else
                        {
                            vm.PlayerCodeColor = Color.Transparent;
                        }

                        // The saved mute flag sets both the view model and the checkbox.
                        vm.IsPlayerMute = chkMutePlayer.IsChecked = note.IsMutePlayer;

                        if (note.PlayerTagText != "")
                        {
                            vm.TagText = note.PlayerTagText;
                        }
                        else
                        {
                            vm.TagText = "";
                        }
                    }
                }
                else
                {
                    // With no note for this user, every field gets its default of no colour, no
                    // tag and not muted.
                    IsExists = false;
                    vm.NoteColorCode = "";
                    vm.PlayerCodeColor = Color.Transparent;
                    vm.TagText = "";
                    vm.IsPlayerMute = false;
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData GetPlayerCodeData " + e.Message + e.StackTrace);
            }
        }

        DataTemplate CreateEmojiItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
                // The only column is star-sized, so the 50 just means it takes the full cell
                // width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });

                var image = new Image { Margin = new Thickness(5) };
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, 0);
                image.SetBinding(Image.SourceProperty, "Value");

                grid.Children.Add(image);
                return grid;
            });
        }
    }
}
