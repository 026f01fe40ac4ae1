using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MimeZo.ServiceCLS
{
    /// <summary>Calls to the account API for the signed-in player (the player is named in each request).</summary>
    public class APIServices
    {
        static readonly HttpClient Client = new HttpClient();

        /// <summary>The answer's JSON, or null when the request fails (no connection).</summary>
        public async Task<string> CommonService(string url, object payload)
        {
            try
            {
                JObject request = JObject.FromObject(payload);
                request["UserEmail"] = App.objMainUserViewModel.UserEmail;
                var response = await Client.PostAsync(url, new StringContent(request.ToString(), Encoding.UTF8, "application/json"));
                return await response.Content.ReadAsStringAsync();
            }
            catch (System.Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error APIServices CommonService " + ex.Message);
                return null;
            }
        }

        /// <summary>Reads the player's details again after a change.</summary>
        public Task<string> Update_UserDetailAPI(string url) => CommonService(url, new { });
    }
}
