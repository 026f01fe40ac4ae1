/*
 * Confirmation view whose OK handler raises PopupCommand with the single argument "CLOSETABLE" and
 * then hides the view; exceptions from either step go to the trace log instead of propagating.
 */
using MimeZo.UtilityClasses;
using MimeZo.Views.CocossharpGameTable.POPUPPAGES;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloseGameTableView : ContentView
    {
        public event PopupCommandDelegate PopupCommand;
        public CloseGameTableView()
        {
            InitializeComponent();
        }
        private void OnBtnOK(object sender, EventArgs args)
        {
            try
            {
                // Without subscribers the null-conditional call skips the event, but the view
                // still hides.
                PopupCommand?.Invoke(new string[] { "CLOSETABLE" });
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CloseGameTableView OnBtnClosePopup " + ex.Message + ex.StackTrace);
            }
        }

        public void ClosePopup()
        {
            try
            {
                // A one-millisecond animation whose callback sets IsVisible to false, hiding the
                // view almost at once.
                this.Animate("HIDECLOSEGAMETABLEVIEW", new Animation((v) => {
                    IsVisible = false;
                }, 0, 1), 1, 1, Easing.Linear);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CloseGameTableView-ClosePopup " + ex.Message);
            }
        }
    }
}
