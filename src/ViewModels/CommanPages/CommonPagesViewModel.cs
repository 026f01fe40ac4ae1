using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading.Tasks;
using MimeZo.UtilityClasses;
using MimeZo.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MimeZo.ViewModels.CommanPages
{
    /// <summary>The binding context of the common pages.</summary>
    public class CommonPagesViewModel
    {
        /// <summary>Asks the server for the player's table in a running tournament and opens it as the lobby opens a
        /// table of the active list.</summary>
        public async Task GetRunningTourneyData(string TournamentId)
        {
            try
            {
                string answer = await WebServiceCall.GetDataFromAPI("GetRunningTourneyData", new { App.objMainUserViewModel.UserEmail, TournamentId });
                dynamic TableInfo = JsonConvert.DeserializeObject<ExpandoObject>(answer);
                if (((IDictionary<string, object>)TableInfo).ContainsKey("error"))
                {
                    CustomToast.ShortMessage((string)TableInfo.error);
                    MessagingCenter.Send((App)Application.Current, "RemoveGameLoadingPage");
                    return;
                }
                MessagingCenter.Send<App, object>((App)Application.Current, "ShowTableFromActiveList", (object)TableInfo);
            }
            catch (Exception ex)
            {
                MessagingCenter.Send((App)Application.Current, "RemoveGameLoadingPage");
                ModCommon.TraceLog("Error CommonPagesViewModel GetRunningTourneyData " + ex.Message);
            }
        }
    }
}
