/*
 * Posts a request object, serialized to JSON, to one named server API through a single shared
 * HttpClient with a 30-second timeout, and returns the response body as text. A non-success
 * status, a timeout or a network error is logged and gives null, so callers must check for null
 * rather than catch exceptions.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MimeZo.UtilityClasses;
using Newtonsoft.Json;

namespace MimeZo.WebCall
{
    /// <summary>
    /// The server's web API: each call posts its request as JSON to {BaseURL}/api/{name}.
    /// </summary>
    public static class WebServiceCall
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>Returns the server's JSON answer, or null when the call fails.</summary>
        public static async Task<string> GetDataFromAPI(string apiName, object request)
        {
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                using (HttpResponseMessage response = await client.PostAsync(ModCommon.BaseURL + "/api/" + apiName, content))
                {
                    string answer = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        return answer;
                    }
                    // The status is logged as its number, for example 500, followed by whatever
                    // body the server sent.
                    ModCommon.TraceLog("Error WebServiceCall " + apiName + " " + (int)response.StatusCode + " " + answer);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WebServiceCall " + apiName + " " + ex.Message);
            }
            return null;
        }
    }
}
