/*
 * Shows a tappable list of player colors from a ProfilePageViewModel and lets the user mark one. A
 * tap clears the opacity flag on every item, sets it on the tapped one, stores that item's
 * BackColor as SelectedThemeColor and raises PlayerColorCommand with it. Errors during a tap are
 * logged, not rethrown.
 */
using System;
using System.Linq;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static MimeZo.ViewModels.Profile.ProfilePageViewModel;
using System.Collections.Generic;

namespace MimeZo.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerColorPicker : ContentView
    {

        public delegate void PlayerColorCommandDelegate(string ThemeColor);
        public event PlayerColorCommandDelegate PlayerColorCommand;
        private ProfilePageViewModel vm = new ProfilePageViewModel();

        public PlayerColorPicker()
        {
            // Set before InitializeComponent so XAML bindings resolve against vm from the start.
            this.BindingContext = vm;
            InitializeComponent();
            // Not awaited, so the list source is assigned only after the view model finishes
            // loading.
            GetPColorList();
        }

        public async void GetPColorList()
        {
            await vm.ShowPlayerColorList();
            ColorItemList.FlowItemsSource = vm._ChoosePlayerColor;
        }

        void ColorItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;
                ColorTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorPicker-ItemTapped " + ex.Message);
            }
        }

        void ColorTapped(Object tappedItem)
        {
            try
            {
                foreach (AllSoundType o in vm._ChoosePlayerColor)
                {
                    // Reset first so at most one item is marked after the tap.
                    o.ImageOpacity2 = 0;
                }
                ((dynamic)tappedItem).ImageOpacity2 = 1;
                // SelectedTheme only serves the count check; the emitted color comes from the
                // first marked item's BackColor.
                List<string> SelectedTheme = vm._ChoosePlayerColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList();
                List<string> SelectedColor = vm._ChoosePlayerColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.BackColor).ToList();
                if (SelectedTheme.Count > 0)
                {
                    vm.SelectedThemeColor = SelectedColor[0];
                    this.PlayerColorCommand?.Invoke(this.vm.SelectedThemeColor);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorPicker-BankListItemTapped " + ex.Message);
            }
        }
    }
}
