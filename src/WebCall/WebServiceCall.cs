using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MimeZo.UtilityClasses;
using Newtonsoft.Json;

namespace MimeZo.WebCall
{
    /// <summary>The game server's web API: POST {BaseURL}/api/{name} with the request as JSON; returns the answer.</summary>
    public class WebServiceCall
    {
        static readonly HttpClient Client = new HttpClient();

        public static async Task<string> GetDataFromAPI(string name, object request)
        {
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            var response = await Client.PostAsync(ModCommon.BaseURL + "/api/" + name, content).ConfigureAwait(false);
            return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        }
    }
}
