using System;
using System.Collections.Generic;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.WebCall;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.Views.Career
{
    /// <summary>The player's statistics: the sessions of the game chosen in the menu below the list, as the server keeps them.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Career : ContentPage
    {
        public Career()
        {
            InitializeComponent();
            SessionList.ItemTemplate = new DataTemplate(new SessionRowTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            OnClubItemClicked("CashGameTexas");
        }

        async void OnClubItemClicked(string GameType)
        {
            try
            {
                string sessions = await WebServiceCall.GetDataFromAPI("GetCareerSessions", new { App.objMainUserViewModel.UserEmail, App.objMainUserViewModel.SkinID, GameType });
                SessionList.ItemsSource = JsonConvert.DeserializeObject<List<CareerSession>>(sessions);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Career-OnClubItemClicked " + ex.Message);
            }
        }

        void OnNoticeClick(object sender, EventArgs args)
        {
            PopupNavigation.Instance.PushAsync(new CareerNotice(), true);
        }

        private sealed partial class SessionRowTemplate
        {
            /// <summary>The elements whose resources the row template looks in, nearest first.</summary>
            public object[] parentValues;
        }
    }
}
