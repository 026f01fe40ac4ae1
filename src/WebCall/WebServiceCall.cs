using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MimeZo.UtilityClasses;
using Newtonsoft.Json;

namespace MimeZo.WebCall
{
    /// <summary>The game server's web API: the request posted as JSON to {BaseURL}/api/{name}.</summary>
    public class WebServiceCall
    {
        static readonly HttpClient client = new HttpClient();

        /// <summary>Returns the server's answer as text.</summary>
        public static async Task<string> GetDataFromAPI(string name, object request)
        {
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            var response = await client.PostAsync(ModCommon.BaseURL + "/api/" + name, content);
            return await response.Content.ReadAsStringAsync();
        }
    }
}
