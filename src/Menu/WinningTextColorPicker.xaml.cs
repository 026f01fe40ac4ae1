/*
 * Lets the user pick a winning-text colour from a list loaded through its own
 * ProfilePageViewModel, then reports the choice. The list loads asynchronously after construction.
 * A tap sets ImageOpacity2 to 1 on the tapped item and 0 on the rest, and that flag serves as the
 * selection. The chosen item's BackColor is stored on the view model and passed to
 * WinningColorCommand subscribers.
 */
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Profile;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Menu
{
    public delegate void WinningTextColorCommandDelegate(string ThemeColor);

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinningTextColorPicker : ContentView
    {
        /// <summary>
        /// Serves as both the binding context and the list source; each picker creates its own.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        public WinningTextColorPicker()
        {
            this.BindingContext = vm;
            InitializeComponent();
            GetWTColorList();
        }

        /// <summary>
        /// Started without being awaited, so the list fills only after ShowWinningTextColorList
        /// completes.
        /// </summary>
        public async void GetWTColorList()
        {
            await vm.ShowWinningTextColorList();
            ColorItemList.FlowItemsSource = vm._ChooseWinningTextColor;
        }

        private void ColorItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;

                ColorTapped(e.Item);

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WinningTextColorPicker-ItemTapped " + ex.Message.ToString());
            }
        }

        private void ColorTapped(dynamic tappedItem)
        {
            try
            {
                foreach (ProfilePageViewModel.AllSoundType item in vm._ChooseWinningTextColor)
                {
                    // Clearing every flag first means the filters below find only the tapped item.
                    item.ImageOpacity2 = 0;
                }

                tappedItem.ImageOpacity2 = 1;

                List<string> SelectedTheme = vm._ChooseWinningTextColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList();
                // Uses the same filter as SelectedTheme, so index 0 of each refers to one item.
                List<string> SelectedColor = vm._ChooseWinningTextColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.BackColor).ToList();

                if (SelectedTheme.Count > 0)
                {
                    string WinningText = SelectedTheme[0];
                    vm.SelectedThemeColor = SelectedColor[0];
                    // With no subscriber, the colour is still saved on the view model.
                    WinningColorCommand?.Invoke(vm.SelectedThemeColor);

                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WinningTextColorPicker-BankListItemTapped " + ex.Message.ToString());
            }
        }

        public event WinningTextColorCommandDelegate WinningColorCommand;

    }
}
