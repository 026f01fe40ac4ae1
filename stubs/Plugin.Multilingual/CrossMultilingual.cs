// Stand-in for the Plugin.Multilingual package, which no registry here serves: only the members this app calls.
using System;
using System.Globalization;

namespace Plugin.Multilingual
{
    /// <summary>The app's language.</summary>
    public static class CrossMultilingual
    {
        public static MultilingualService Current { get; } = new MultilingualService();
    }

    /// <summary>
    /// The culture the app's texts are shown in. It starts as the device's UI culture; setting it
    /// also makes it the UI culture of this thread and of threads started later.
    /// </summary>
    public sealed class MultilingualService
    {
        CultureInfo current;

        internal MultilingualService() { }

        public CultureInfo CurrentCultureInfo
        {
            get => current ?? CultureInfo.CurrentUICulture;
            set
            {
                current = value ?? throw new ArgumentNullException(nameof(value));
                CultureInfo.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
            }
        }
    }
}
