/*
 * Each setting is a static property that reads or writes its own key in CrossSettings.Current on
 * every access. The key is the property's own name. Nothing is cached, so a value just set is the
 * value read back next. A missing key yields the default passed to the getter: false or an empty
 * string unless another is given. Player notes are the one exception: their JSON string is parsed
 * once into a dictionary that is kept in memory.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace MimeZo.UtilityClasses
{
    /// <summary>
    /// The player's settings, kept on the device through Plugin.Settings.
    /// </summary>
    public static class SettingsImplementationChanges
    {
        /// <summary>
        /// Looked up on each use rather than stored in a field, so every helper goes through the
        /// platform's current settings store.
        /// </summary>
        static ISettings AppSettings => CrossSettings.Current;

        /// <summary>
        /// These helpers wrap the plugin's overloaded get and set calls. The key comes from nameof,
        /// so renaming a property moves it to a new key. Whatever was stored under the old name is
        /// then no longer read.
        /// </summary>
        static bool GetBool(string key, bool defaultValue = false) => AppSettings.GetValueOrDefault(key, defaultValue);
        static void SetBool(string key, bool value) => AppSettings.AddOrUpdateValue(key, value);
        static string GetString(string key, string defaultValue = "") => AppSettings.GetValueOrDefault(key, defaultValue);
        static void SetString(string key, string value) => AppSettings.AddOrUpdateValue(key, value);

        // Game table
        public static bool IsStraddle { get => GetBool(nameof(IsStraddle)); set => SetBool(nameof(IsStraddle), value); }
        public static bool AUTOMUCK { get => GetBool(nameof(AUTOMUCK)); set => SetBool(nameof(AUTOMUCK), value); }
        public static bool IsAutopPostBlind { get => GetBool(nameof(IsAutopPostBlind)); set => SetBool(nameof(IsAutopPostBlind), value); }
        public static bool IsAutoReloadCredit { get => GetBool(nameof(IsAutoReloadCredit)); set => SetBool(nameof(IsAutoReloadCredit), value); }
        public static bool IsVibrationOnturn { get => GetBool(nameof(IsVibrationOnturn)); set => SetBool(nameof(IsVibrationOnturn), value); }
        public static bool IsFoldToAnyBet { get => GetBool(nameof(IsFoldToAnyBet)); set => SetBool(nameof(IsFoldToAnyBet), value); }
        public static bool IsRunItTwice { get => GetBool(nameof(IsRunItTwice)); set => SetBool(nameof(IsRunItTwice), value); }
        /// <summary>
        /// Colour settings are hex strings. Until the player picks another colour, the getter
        /// returns the default given here, e.g. DealerChatColor reads "#F7C639" when nothing is
        /// stored.
        /// </summary>
        public static string DealerChatColor { get => GetString(nameof(DealerChatColor), "#F7C639"); set => SetString(nameof(DealerChatColor), value); }
        public static string PlayerChatColor { get => GetString(nameof(PlayerChatColor), "#FFFFFF"); set => SetString(nameof(PlayerChatColor), value); }
        public static string WinningTextColor { get => GetString(nameof(WinningTextColor), "#39B54A"); set => SetString(nameof(WinningTextColor), value); }
        /// <summary>
        /// The font size is kept as text, not as a number, so readers must parse it; with nothing
        /// stored it reads "14".
        /// </summary>
        public static string ChatFontSize { get => GetString(nameof(ChatFontSize), "14"); set => SetString(nameof(ChatFontSize), value); }
        public static bool DisableEmoticons { get => GetBool(nameof(DisableEmoticons)); set => SetBool(nameof(DisableEmoticons), value); }
        public static bool IsMuteGameSound { get => GetBool(nameof(IsMuteGameSound)); set => SetBool(nameof(IsMuteGameSound), value); }
        public static bool IsMuteEmojiSound { get => GetBool(nameof(IsMuteEmojiSound)); set => SetBool(nameof(IsMuteEmojiSound), value); }
        public static bool IsHideHandStrength { get => GetBool(nameof(IsHideHandStrength)); set => SetBool(nameof(IsHideHandStrength), value); }
        /// <summary>
        /// Unlike the other game-table flags, this one passes true as its fallback, so it reads
        /// true until explicitly set to false.
        /// </summary>
        public static bool IsShowGameLobbyGestures { get => GetBool(nameof(IsShowGameLobbyGestures), true); set => SetBool(nameof(IsShowGameLobbyGestures), value); }

        // General
        public static bool IsDisablePopup { get => GetBool(nameof(IsDisablePopup)); set => SetBool(nameof(IsDisablePopup), value); }
        public static bool IsEnableSponsor { get => GetBool(nameof(IsEnableSponsor)); set => SetBool(nameof(IsEnableSponsor), value); }
        public static bool IsBlockInvite { get => GetBool(nameof(IsBlockInvite)); set => SetBool(nameof(IsBlockInvite), value); }
        public static bool IsPopTable { get => GetBool(nameof(IsPopTable)); set => SetBool(nameof(IsPopTable), value); }
        public static string ShowLangPopup { get => GetString(nameof(ShowLangPopup)); set => SetString(nameof(ShowLangPopup), value); }
        /// <summary>
        /// The language falls back to "en" when the player has never chosen one.
        /// </summary>
        public static string Lang { get => GetString(nameof(Lang), "en"); set => SetString(nameof(Lang), value); }
        /// <summary>
        /// This setting is an int, so it calls the plugin's int overloads directly rather than the
        /// bool or string helpers; it reads 0 when never stored.
        /// </summary>
        public static int GiftVersionCode { get => AppSettings.GetValueOrDefault(nameof(GiftVersionCode), 0); set => AppSettings.AddOrUpdateValue(nameof(GiftVersionCode), value); }

        // Sound
        public static bool IsMuteAll { get => GetBool(nameof(IsMuteAll), true); set => SetBool(nameof(IsMuteAll), value); }
        /// <summary>
        /// Every sound flag in this group passes true as its fallback, so each sound counts as on
        /// until the player turns it off.
        /// </summary>
        public static bool IsTurnEnd { get => GetBool(nameof(IsTurnEnd), true); set => SetBool(nameof(IsTurnEnd), value); }
        public static bool IsCardShuffle { get => GetBool(nameof(IsCardShuffle), true); set => SetBool(nameof(IsCardShuffle), value); }
        public static bool IsYourTurn { get => GetBool(nameof(IsYourTurn), true); set => SetBool(nameof(IsYourTurn), value); }
        public static bool IsPlayerFold { get => GetBool(nameof(IsPlayerFold), true); set => SetBool(nameof(IsPlayerFold), value); }
        public static bool IsPlayerBet { get => GetBool(nameof(IsPlayerBet), true); set => SetBool(nameof(IsPlayerBet), value); }
        public static bool IsPlayerCheck { get => GetBool(nameof(IsPlayerCheck), true); set => SetBool(nameof(IsPlayerCheck), value); }
        public static bool IsPlayerAllIn { get => GetBool(nameof(IsPlayerAllIn), true); set => SetBool(nameof(IsPlayerAllIn), value); }
        public static bool IsPlayerRaise { get => GetBool(nameof(IsPlayerRaise), true); set => SetBool(nameof(IsPlayerRaise), value); }
        public static bool IsCardDeal { get => GetBool(nameof(IsCardDeal), true); set => SetBool(nameof(IsCardDeal), value); }
        public static bool IsChipMove { get => GetBool(nameof(IsChipMove), true); set => SetBool(nameof(IsChipMove), value); }
        /// <summary>
        /// The volume is stored as text like the font size; "1" when unset, and readers parse it
        /// themselves.
        /// </summary>
        public static string MaxVolume { get => GetString(nameof(MaxVolume), "1"); set => SetString(nameof(MaxVolume), value); }

        // Theme
        public static string TABLENAME { get => GetString(nameof(TABLENAME), "GameTable4"); set => SetString(nameof(TABLENAME), value); }
        /// <summary>
        /// ModCommon.SetFaceCard copies this value into ModCommon.FaceCardName. A new deck
        /// therefore reaches the tables only after SetFaceCard runs again.
        /// </summary>
        public static string CARDDECK { get => GetString(nameof(CARDDECK), "facecards1"); set => SetString(nameof(CARDDECK), value); }
        public static string BACKCARDNAME { get => GetString(nameof(BACKCARDNAME), "backcard1"); set => SetString(nameof(BACKCARDNAME), value); }

        // Notes on other players, by user id, kept as JSON
        public static string PlayerNoteData { get => GetString(nameof(PlayerNoteData)); set => SetString(nameof(PlayerNoteData), value); }
        /// <summary>
        /// Backing cache for ObjPlayerNote; it stays null until the first read.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, Models.PlayerNoteDetails> objPlayerNote;
        /// <summary>
        /// Built on first read from PlayerNoteData. When the stored string is empty,
        /// DeserializeObject gives null and an empty dictionary is used instead. After that the
        /// same dictionary instance is always returned: edits to it stay in memory, and later
        /// writes to PlayerNoteData do not rebuild it.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, Models.PlayerNoteDetails> ObjPlayerNote => objPlayerNote ??=
            Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, Models.PlayerNoteDetails>>(PlayerNoteData) ?? new System.Collections.Generic.Dictionary<string, Models.PlayerNoteDetails>();
    }
}
