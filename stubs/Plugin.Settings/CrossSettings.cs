// Stand-in for the Plugin.Settings package, which no registry here serves: only the members this app calls.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    /// <summary>The settings of this device.</summary>
    public static class CrossSettings
    {
        /// <summary>
        /// Settings are kept in a settings.json file in the folder that MIMEZO_HOME names, or else
        /// in the local application data folder, and not in the platform's own preference store
        /// that Plugin.Settings uses (SharedPreferences on Android, NSUserDefaults on iOS).
        /// </summary>
        static readonly Lazy<ISettings> current = new Lazy<ISettings>(() => new FileSettings(
            Path.Combine(Environment.GetEnvironmentVariable("MIMEZO_HOME")
                         ?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                         "settings.json")));

        public static ISettings Current => current.Value;
    }

    /// <summary>
    /// Settings kept as one JSON object in a file: read once, on first use, and written again on
    /// every change. A missing or unreadable file counts as no settings.
    /// </summary>
    sealed class FileSettings : ISettings
    {
        readonly string path;
        readonly object gate = new object();
        JObject values;

        public FileSettings(string path)
        {
            this.path = path;
        }

        public bool GetValueOrDefault(string key, bool defaultValue) => Get(key, defaultValue);
        public string GetValueOrDefault(string key, string defaultValue) => Get(key, defaultValue);
        public double GetValueOrDefault(string key, double defaultValue) => Get(key, defaultValue);
        public int GetValueOrDefault(string key, int defaultValue) => Get(key, defaultValue);
        public void AddOrUpdateValue(string key, bool value) => Set(key, value);
        public void AddOrUpdateValue(string key, string value) => Set(key, value);
        public void AddOrUpdateValue(string key, int value) => Set(key, value);

        T Get<T>(string key, T defaultValue)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (gate)
            {
                var token = Values[key];
                if (token == null || token.Type == JTokenType.Null)
                    return defaultValue;
                try
                {
                    return token.ToObject<T>();
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is JsonException || e is OverflowException)
                {
                    return defaultValue;
                }
            }
        }

        void Set(string key, object value)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (gate)
            {
                var token = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                if (JToken.DeepEquals(Values[key], token))
                    return;
                Values[key] = token;
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                File.WriteAllText(path, Values.ToString(Formatting.Indented));
            }
        }

        JObject Values
        {
            get
            {
                if (values == null)
                {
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
