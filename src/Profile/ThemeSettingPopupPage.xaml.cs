/*
 * Lets the user pick a table, a face-card deck and a back-card design, then stores them as the
 * game theme. The constructor makes one ProfilePageViewModel the binding context before the views
 * are built, and OnAppearing loads three lists from it and binds each one to its FlowListView. A
 * tap marks one item per list by setting its ImageOpacity2 to 1 and the others to 0, and records
 * that item's name in the view model. Save copies the three selections into
 * SettingsImplementationChanges, calls ModCommon.SetFaceCard, sends "ChangeTableTheme" and closes
 * the popup. The reset handlers write fixed default names, save at once and reload the affected
 * lists.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using MimeZo.UtilityClasses;
using MimeZo.ViewModels;
using DLToolkit.Forms.Controls;
using MimeZo.ViewModels.Profile;

namespace MimeZo.Views.Profile
{
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\Profile\\ThemeSettingPopupPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ThemeSettingPopupPage : PopupPage
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label lblThemeSettHdr;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Image ImgClosePopup;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label lbltable;

        /// <summary>
        /// Two-column list of table themes; its FlowItemsSource is replaced on every load and reset
        /// rather than updated in place.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private FlowListView TableItemList;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label lblFacecard;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private FlowListView FaceCardItemList;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label lblBackcard;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private FlowListView BackCardItemList;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Image ImgFooterBG;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Views.ActionButton.SubmitImage LblBack;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Views.ActionButton.SubmitImage lblSaveButton;

        /// <summary>
        /// One view model instance is shared by the loaders, the tap handlers and the save, so what
        /// a tap records is exactly what SaveThemeSetting later writes out.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        public ThemeSettingPopupPage()
        {
            // vm becomes the page's binding context, and the views built on the next line inherit
            // it.
            BindingContext = vm;
            InitializeComponent();
        }
        /// <summary>
        /// Set to false in OnDisappearing.
        /// </summary>
        public bool IsPageOpen;
       

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each loader is async void and is not awaited, so each returns at its first await.
            // The three lists get bound in whatever order their loads finish, after OnAppearing
            // has already returned.
            GetTableList();
            GetFaceCardList();
              GetBackCardList();
        }
        public async void GetBackCardList()
        {
            try
            {
                // The load is awaited before the source is swapped. If either step throws, the
                // exception is logged and the list keeps its previous items.
                await vm.ShowBackCardList();
                BackCardItemList.FlowItemsSource = vm.BackCardList;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-GetBackCardList " + ex.Message.ToString());
            }
        }

        public async void GetFaceCardList()
        {
            try
            {
                await vm.ShowFaceCardList();
                FaceCardItemList.FlowItemsSource = vm.CardList;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-GetFaceCardList " + ex.Message.ToString());
            }
        }

        public async void GetTableList()
        {
            try
            {
                await vm.ShowTableList();
                TableItemList.FlowItemsSource = vm.TableList;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-GetTableList " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Handler for TableItemList.FlowItemTapped; e.Item is the tapped row object. A null item
        /// is ignored, and any other item is passed to TableItemTapped.
        /// </summary>
        void ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;
                else
                {
                    TableItemTapped(e.Item);
                    
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());

            }
        }
        /// <summary>
        /// Same pattern as ItemTapped, but for the face-card list.
        /// </summary>
        void FaceCardTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;
                else
                {
                    FaceItemTapped(e.Item);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());

            }
        }
        /// <summary>
        /// Same pattern as ItemTapped, but for the back-card list.
        /// </summary>
        void BackCardTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;
                else
                {

                    BackItemTapped(e.Item);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());

            }
        }

        // Back CARD

        void BackItemTapped(Object ObjTemp)
        {
            try
            {
                // Every item's highlight is cleared first, so after the tap only the tapped object
                // shows ImageOpacity2 = 1. For example, tapping the third of four items leaves
                // opacities 0, 0, 1, 0.
                foreach (var item in vm.BackCardList)
                {
                    item.ImageOpacity2 = 0;
                }
                ((dynamic)ObjTemp).ImageOpacity2 = 1;
                // The dynamic access is resolved at run time. If the object lacks BackCardName,
                // the binder exception is caught and logged after the highlights have already
                // changed. The name is kept in vm only and reaches the settings only on save or
                // reset.
                vm.SelectedBackCard = ((dynamic)ObjTemp).BackCardName;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BankListItemTapped " + ex.Message.ToString());

            }
        }
        // Face CARD

        void FaceItemTapped(Object ObjTemp)
        {
            try
            {
                // Same clear-then-mark step as for back cards, this time over vm.CardList.
                foreach (var item in vm.CardList)
                {
                    item.ImageOpacity2 = 0;
                }
                ((dynamic)ObjTemp).ImageOpacity2 = 1;
                // CardName is read dynamically, so the row type must expose it.
                vm.SelectedFaceCard = ((dynamic)ObjTemp).CardName;
            }



            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-FaceItemTapped " + ex.Message.ToString());

            }
        }

        void TableItemTapped(Object ObjTemp)
        {
            try
            {
                // Same clear-then-mark step, over vm.TableList, with the name read from TableName.
                foreach (var item in vm.TableList)
                {
                    item.ImageOpacity2 = 0;
                }
                ((dynamic)ObjTemp).ImageOpacity2 = 1;
                vm.SelectedTable = ((dynamic)ObjTemp).TableName;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme setting-TableItemTapped " + ex.Message.ToString());

            }
        }

        /// <summary>
        /// Back closes the popup without saving, so selections tapped since it opened are not
        /// written to the settings.
        /// </summary>
        void CancelHandle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            ClosePopup();
        }

        void Handle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // SaveThemeSetting catches and logs its own exceptions instead of rethrowing, so
                // the toast and ClosePopup still run after a failed save.
                SaveThemeSetting();
                CustomToast.ShortMessage("Theme settings saved successfully!!!");
                ClosePopup();
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-Handle_TouchCompleted " + ex.Message.ToString());

            }
        }

        public void SaveThemeSetting()
        {
            try
            {
                // All three settings are written first. SetFaceCard and the ChangeTableTheme
                // message, which is sent with the current App as sender, come afterwards, so
                // subscribers that run during Send see all three new values.
                SettingsImplementationChanges.TABLENAME = vm.SelectedTable;
                SettingsImplementationChanges.CARDDECK = vm.SelectedFaceCard;
                SettingsImplementationChanges.BACKCARDNAME = vm.SelectedBackCard;
                ModCommon.SetFaceCard();
                Xamarin.Forms.MessagingCenter.Send<App>((App)Xamarin.Forms.Application.Current, "ChangeTableTheme");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-SaveThemeSetting " + ex.Message.ToString());

            }
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }

        public void ClosePopup()
        {
            try
            {
                // PopAsync is called only when the popup stack is non-empty, and it is not
                // awaited. It removes whatever popup is on top of the stack.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-ClosePopup " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Resets only the table: "GameTable4" goes into both the view model and the setting.
        /// SaveThemeSetting then rewrites all three settings, so face-card and back-card choices
        /// tapped but not yet saved are stored too. Afterwards the table list is reloaded and
        /// rebound.
        /// </summary>
        public async void OnTableResetClick(object sender, EventArgs args)
        {
            try
            {
                vm.SelectedTable = SettingsImplementationChanges.TABLENAME = "GameTable4";
                SaveThemeSetting();
                await vm.ShowTableList();
                TableItemList.FlowItemsSource = vm.TableList;
                CustomToast.ShortMessage("Table settings Reset successfully!!!");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-OnTableResetClick " + ex.Message.ToString());
            }
        }

        public async void OnFaceCardResetClick(object sender, EventArgs args)
        {
            try
            {
                // Same flow as the table reset, with "facecards1" as the default deck; the table
                // and back-card selections currently in vm are saved along with it.
                vm.SelectedFaceCard = SettingsImplementationChanges.CARDDECK = "facecards1";
                SaveThemeSetting();
                await vm.ShowFaceCardList();
                FaceCardItemList.FlowItemsSource = vm.CardList;
                CustomToast.ShortMessage("Facecard settings Reset successfully!!!");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-OnFaceCardResetClick " + ex.Message.ToString());
            }
        }

        public async void OnBackCardResetClick(object sender, EventArgs args)
        {
            try
            {
                // Same flow, with "backcard1" as the default; the other two selections currently
                // in vm are saved as well.
                vm.SelectedBackCard = SettingsImplementationChanges.BACKCARDNAME = "backcard1";
                SaveThemeSetting();
                await vm.ShowBackCardList();
                BackCardItemList.FlowItemsSource = vm.BackCardList;
                CustomToast.ShortMessage("Backcard settings Reset successfully!!!");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-OnBackCardResetClick " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Tap handler for the reset-all icon; it does no work beyond starting OnResetClick.
        /// </summary>
        public void OnResetTapClick(object sender, EventArgs args)
        {
            OnResetClick();
        }
        /// <summary>
        /// Sets all three defaults, saves once, then reloads the lists one after another: back
        /// cards, face cards, tables. Because each load is awaited in turn, an exception in one of
        /// them skips the later rebinds and the toast.
        /// </summary>
        public async void OnResetClick()
        {
            try
            {
                vm.SelectedTable = SettingsImplementationChanges.TABLENAME = "GameTable4";
                vm.SelectedFaceCard = SettingsImplementationChanges.CARDDECK = "facecards1";
                vm.SelectedBackCard = SettingsImplementationChanges.BACKCARDNAME = "backcard1";
                SaveThemeSetting();
                await vm.ShowBackCardList();
                BackCardItemList.FlowItemsSource = vm.BackCardList;
                await vm.ShowFaceCardList();
                FaceCardItemList.FlowItemsSource = vm.CardList;
                await vm.ShowTableList();
                TableItemList.FlowItemsSource = vm.TableList;
                CustomToast.ShortMessage("Theme settings Reset successfully!!!");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-OnResetClick " + ex.Message.ToString());
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The flag is cleared whenever the popup leaves the screen, whether by Back, by Save
            // or by the close icon.
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the hardware back press to the default handling rather than
            // consuming it here.
            return false;
        }
    }
}
