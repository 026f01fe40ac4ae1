namespace MimeZo.UtilityClasses
{
    /// <summary>
    /// What the cash-game lobby lists: the game-type tab, and the choices of the filter overlay
    /// (ticked there, in force once applied).
    /// </summary>
    public static class LobbyFilters
    {
        /// <summary>AT (all), TX, OH, HILO, 5CARD, 6CARD or 7CARD.</summary>
        public static string GameType = "AT";
        /// <summary>The tab's game, as the filter overlay names it.</summary>
        public static string GameName = "All games";
        public static bool HideFullTables, HideEmptyTables;
        public static bool HideFullTicked, HideEmptyTicked;

        public static void SetGameType() => GameName = "All games";
        public static void SetTexasTab() => GameName = "Texas Hold'em";
        public static void SetOmahaTab() => GameName = "Omaha";
        public static void SetOmahaHILOTab() => GameName = "Omaha Hi-Lo";
        public static void SetOmaha5CardTab() => GameName = "5 Card Omaha";
        public static void SetOmaha6CardTab() => GameName = "6 Card Omaha";
        public static void SetOmaha7CardTab() => GameName = "7 Card Omaha";

        /// <summary>The ticked choices come in force.</summary>
        public static void ApplyFilters()
        {
            HideFullTables = HideFullTicked;
            HideEmptyTables = HideEmptyTicked;
        }
    }
}
