// Stand-in for the Xamarin.Essentials package (its netstandard build throws for Preferences): only the members this app calls.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The app's preferences, kept as one JSON object in "preferences.json" (in MIMEZO_HOME, else the
    /// local application data folder), read once on first use. A missing or unreadable file counts
    /// as no preferences.
    /// </summary>
    public static class Preferences
    {
        static readonly object gate = new object();
        static JObject values;

        public static string Get(string key, string defaultValue)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (gate)
            {
                var token = Values[key];
                return token == null || token.Type == JTokenType.Null ? defaultValue : token.ToString();
            }
        }

        static JObject Values
        {
            get
            {
                if (values == null)
                {
                    string path = Path.Combine(Environment.GetEnvironmentVariable("MIMEZO_HOME")
                                               ?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                               "preferences.json");
                    try
                    {
                        values = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
                    {
                        values = new JObject();
                    }
                }
                return values;
            }
        }
    }
}
