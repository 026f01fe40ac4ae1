using System;
using System.Linq;
using MimeZo.UtilityClasses;
using MimeZo.Views.CommanPages;
using MimeZo.Views.GameTables;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MimeZo.Views.Dashboard
{
    /// <summary>
    /// The game tables the player has open, one tab each, shown over the lobby. The back button
    /// returns to the lobby and leaves the tables open; the last table closed closes it.
    /// </summary>
    public class Dashboard : TabbedPage
    {
        public static Dashboard Instance { get; } = new Dashboard();

        readonly LoadingPagePopup objLoadingPagePopup = new LoadingPagePopup();

        Dashboard()
        {
            BarBackgroundColor = Color.FromHex("#232122");
            ModCommon.ImplemultiTable.UpdateMultiTable += ShowTable;
            MessagingCenter.Subscribe<App, bool>(this, "ShowTableGameTable", (sender, show) => ShowDashboard(show));
            MessagingCenter.Subscribe<App>(this, "AddGameLoadingPage", sender => AddGameLoadingPage());
            MessagingCenter.Subscribe<App>(this, "RemoveGameLoadingPage", sender => RemoveGameLoadingPage());
        }

        /// <summary>Opens the table (a new one joins it at the server) and has the lobby show it.</summary>
        public void OpenGameTable(string tableId, bool isFilterViewOpen)
        {
            try
            {
                MessagingCenter.Send((App)Application.Current, "AddGameLoadingPage");
                if (!ModCommon.ActiveGameList.ContainsKey(tableId))
                {
                    ModCommon.ActiveGameList[tableId] = new GameTable(tableId);
                }
                MessagingCenter.Send<App, object>((App)Application.Current, "ShowTableFromActiveList", ModCommon.ActiveGameList[tableId]);
            }
            catch (Exception ex)
            {
                MessagingCenter.Send((App)Application.Current, "RemoveGameLoadingPage");
                ModCommon.TraceLog("Error Dashboard-OpenGameTable " + ex.Message);
            }
        }

        /// <summary>An open table becomes the current tab; a running tournament's table comes as the server's facts
        /// (tableid, TourID) and opens here.</summary>
        void ShowTable(object tableData)
        {
            if (!(tableData is GameTable table))
            {
                string tableId = Convert.ToString(((dynamic)tableData).tableid);
                if (!ModCommon.ActiveGameList.TryGetValue(tableId, out table))
                {
                    table = ModCommon.ActiveGameList[tableId] = new GameTable(tableId) { TourneyId = Convert.ToString(((dynamic)tableData).TourID) };
                }
            }
            if (!Children.Contains(table))
            {
                Children.Add(table);
            }
            CurrentPage = table;
        }

        void ShowDashboard(bool show)
        {
            var main = Application.Current.MainPage;
            if (show && !main.Navigation.ModalStack.Contains(this))
            {
                ModCommon.IsGameTableOpen = true;
                main.Navigation.PushModalAsync(this);
            }
        }

        /// <summary>Closes a table; with none left, the lobby shows again.</summary>
        public void CloseGameTable(GameTable table)
        {
            ModCommon.ActiveGameList.Remove(table.TableId);
            Children.Remove(table);
            table.Dispose();
            if (Children.Count == 0 && Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() == this)
            {
                Application.Current.MainPage.Navigation.PopModalAsync();
            }
        }

        void AddGameLoadingPage()
        {
            if (!objLoadingPagePopup.IsPageOpen)
            {
                objLoadingPagePopup.IsPageOpen = true;
                PopupNavigation.Instance.PushAsync(objLoadingPagePopup, true);
            }
        }

        void RemoveGameLoadingPage()
        {
            if (PopupNavigation.Instance.PopupStack.Contains(objLoadingPagePopup))
            {
                PopupNavigation.Instance.RemovePageAsync(objLoadingPagePopup, true);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ModCommon.IsGameTableOpen = false;
        }
    }
}
