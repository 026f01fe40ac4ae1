/*
 * Names the keys under which lists are kept in Preferences. Each constant's value is the same text
 * as its own name, so a key reads identically in code and in storage.
 */
namespace MimeZo.UtilityClasses
{
    /// <summary>Keys of the lists kept in Preferences.</summary>
    public static class ResourceKeys
    {
        public const string IN_PROGRESS_UPCOMING_TOURNAMENTS = "IN_PROGRESS_UPCOMING_TOURNAMENTS";
        public const string CREATED_TOURNAMENTS = "CREATED_TOURNAMENTS";
        public const string HISTORY_TOURNAMENTS = "HISTORY_TOURNAMENTS";
        public const string USERS_AVAILABLE = "USERS_AVAILABLE";
        public const string ALL_PROMOTIONS = "ALL_PROMOTIONS";
        public const string ALL_PROMOS = "ALL_PROMOS";
    }
}
