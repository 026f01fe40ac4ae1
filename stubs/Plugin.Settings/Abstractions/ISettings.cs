// Stand-in for the Plugin.Settings package, which no registry here serves: only the members this app calls.
namespace Plugin.Settings.Abstractions
{
    /// <summary>The app's settings: values by key, kept across runs.</summary>
    public interface ISettings
    {
        bool GetValueOrDefault(string key, bool defaultValue);
        string GetValueOrDefault(string key, string defaultValue);
        double GetValueOrDefault(string key, double defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        void AddOrUpdateValue(string key, bool value);
        void AddOrUpdateValue(string key, string value);
        void AddOrUpdateValue(string key, int value);
    }
}
