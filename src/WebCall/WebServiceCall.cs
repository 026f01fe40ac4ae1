using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MimeZo.UtilityClasses;
using Newtonsoft.Json;

namespace MimeZo.WebCall
{
    /// <summary>The game server's web API: JSON in, JSON out.</summary>
    public class WebServiceCall
    {
        static readonly HttpClient client = new HttpClient();

        public static async Task<string> GetDataFromAPI(string name, object request)
        {
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            var response = await client.PostAsync(ModCommon.BaseURL + "/api/" + name, content);
            return await response.Content.ReadAsStringAsync();
        }
    }
}
