// Stand-in for the Plugin.Share package, which no registry here serves: only the members this app calls.
namespace Plugin.Share
{
    /// <summary>The device's share sheet.</summary>
    public static class CrossShare
    {
        /// <summary>Whether this device can share: a phone can.</summary>
        public static bool IsSupported => true;
    }
}
