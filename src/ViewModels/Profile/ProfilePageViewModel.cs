/*
 * Backs the profile page and its settings popups. The constructor and the field initializers copy
 * the stored sound toggles, themes, chat colours and font size from SettingsImplementationChanges,
 * imported statically. Each Show method rebuilds its list of rows, ticking the row that matches
 * the current value through the two opacities. These methods work synchronously and return
 * completed tasks. The picture and feedback calls post to the web API and parse its JSON. Picture
 * answers update both this page and the signed-in player's view model, so other pages show the
 * same picture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.WebCall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using static MimeZo.UtilityClasses.SettingsImplementationChanges;

namespace MimeZo.ViewModels.Profile
{
    /// <summary>
    /// The profile page and its settings popups: the player's name and picture, the settings as stored on the
    /// device, the choices the popups list, and the player's feedback.
    /// </summary>
    public class ProfilePageViewModel : BaseViewModel
    {
        /// <summary>A row of a settings list (a sound, a colour): ImageOpacity2 = 1 is ticked, ImageOpacity1 = 1 not.</summary>
        public class AllSoundType : ChoiceRow
        {
            /// <summary>
            /// Identifies the row: a sound key such as "POT" in the sound list, or the colour's
            /// index as text in the colour lists.
            /// </summary>
            public string SoundID { get; set; }
            public string SoundName { get; set; }
            public string BackColor { get; set; }
        }

        /// <summary>A table, face-card or back-card theme.</summary>
        public class ThemeItem : AllSoundType
        {
            public string TableName { get; set; }
            public string TableImage { get; set; }
            public string TableDisplayName { get; set; }
            public string CardName { get; set; }
            public string FaceCardImage { get; set; }
            public string FaceCardDisplayName { get; set; }
            public string BackCardName { get; set; }
            public string BackCardImage { get; set; }
        }

        /// <summary>
        /// chatFontSize starts from the stored ChatFontSize, reached through the static import.
        /// </summary>
        string userName, userId, profileImage, feedbackType, feedbackMessage, langStatus, selectedLang, volume, themeColor, chatFontSize = ChatFontSize;
        /// <summary>
        /// The theme names start from storage, and Themes ticks rows by comparing against these
        /// values.
        /// </summary>
        string selectedTable = TABLENAME, selectedFaceCard = CARDDECK, selectedBackCard = BACKCARDNAME;
        /// <summary>
        /// The stored chat colours are hex strings, converted with Color.FromHex.
        /// </summary>
        Color dealerColor = Color.FromHex(DealerChatColor), playerColor = Color.FromHex(PlayerChatColor), winningColor = Color.FromHex(WinningTextColor);
        public string lblUserName { get => userName; set => Set(ref userName, value); }
        public string lblUserId { get => userId; set => Set(ref userId, value); }
        public string ProfileImageSource { get => profileImage; set => Set(ref profileImage, value); }
        public string FeedbackType { get => feedbackType; set => Set(ref feedbackType, value); }
        public string FeedbackMessage { get => feedbackMessage; set => Set(ref feedbackMessage, value); }
        public string LangStatus { get => langStatus; set => Set(ref langStatus, value); }
        public string SelectedLang { get => selectedLang; set => Set(ref selectedLang, value); }
        public string lblVolume { get => volume; set => Set(ref volume, value); }
        public string SelectedTable { get => selectedTable; set => Set(ref selectedTable, value); }
        public string SelectedFaceCard { get => selectedFaceCard; set => Set(ref selectedFaceCard, value); }
        public string SelectedBackCard { get => selectedBackCard; set => Set(ref selectedBackCard, value); }
        public string SelectedThemeColor { get => themeColor; set => Set(ref themeColor, value); }
        public Color SelectedDealerColor { get => dealerColor; set => Set(ref dealerColor, value); }
        public Color SelectedPlayerColor { get => playerColor; set => Set(ref playerColor, value); }
        public Color SelectedWinningTextColor { get => winningColor; set => Set(ref winningColor, value); }
        public string ChatFontSizeText { get => chatFontSize; set => Set(ref chatFontSize, value); }

        public bool IsDisablePopup { get; set; }
        public bool IsEnableSponsor { get; set; }
        public bool IsBlockInvite { get; set; }
        /// <summary>
        /// This toggle is set in its initializer, while the sound toggles are set in the
        /// constructor.
        /// </summary>
        public bool IsPopTable { get; set; } = SettingsImplementationChanges.IsPopTable;
        public bool IsMuteAll { get; set; }
        public bool IsTurnEnd { get; set; }
        public bool IsCardShuffle { get; set; }
        public bool IsYourTurn { get; set; }
        public bool IsPlayerFold { get; set; }
        public bool IsPlayerBet { get; set; }
        public bool IsPlayerCheck { get; set; }
        public bool IsPlayerAllIn { get; set; }
        public bool IsPlayerRaise { get; set; }
        public bool IsCardDeal { get; set; }
        public bool IsChipMove { get; set; }

        public string AvatarName { get; set; }
        /// <summary>
        /// UploadProfileImage sends these bytes as Base64; Convert.ToBase64String throws if it is
        /// null.
        /// </summary>
        public byte[] ImageArray { get; set; }

        public List<AllSoundType> SoundList { get; set; }
        public List<ThemeItem> TableList { get; set; }
        public List<ThemeItem> CardList { get; set; }
        public List<ThemeItem> BackCardList { get; set; }
        public List<AllSoundType> _ChoosePlayerColor { get; set; }
        public List<AllSoundType> _ChooseWinningTextColor { get; set; }

        /// <summary>
        /// Six colours shared by the player, winning-text and dealer lists. Each row's SoundID is
        /// its index, so "#39B54A" gets "2".
        /// </summary>
        static readonly string[] ChatColors = { "#FFFFFF", "#F7C639", "#39B54A", "#29ABE2", "#FF6666", "#C69CFF" };

        /// <summary>
        /// The two opacities always differ: a ticked row gets 0 and 1, an unticked row 1 and 0.
        /// </summary>
        static AllSoundType Row(string id, string name, bool on) =>
            new AllSoundType { SoundID = id, SoundName = name, ImageOpacity1 = on ? 0 : 1, ImageOpacity2 = on ? 1 : 0 };

        /// <summary>The game sounds, ticked as stored.</summary>
        public Task ShowSoundList()
        {
            // Ten sounds in a fixed order. Each row's key is the sound ID, which can differ from
            // its label, for example "POT" for "Chip move".
            SoundList = new List<AllSoundType>
            {
                Row("ENDTURN", "Turn end", IsTurnEnd), Row("CARDSHUFF", "Card shuffle", IsCardShuffle),
                Row("YOURTURN", "Your turn", IsYourTurn), Row("POT", "Chip move", IsChipMove),
                Row("DEALCARD", "Card deal", IsCardDeal), Row("CHECK", "Check", IsPlayerCheck),
                Row("BET", "Bet", IsPlayerBet), Row("RAISE", "Raise", IsPlayerRaise),
                Row("FOLD", "Fold", IsPlayerFold), Row("ALLIN", "All in", IsPlayerAllIn),
            };
            return Task.CompletedTask;
        }

        /// <summary>
        /// Numbers the items from 1 to count and ticks the one whose name equals selected. For
        /// example, SelectedTable "GameTable3" ticks the third row. If nothing matches, no row is
        /// ticked.
        /// </summary>
        static List<ThemeItem> Themes(int count, Func<int, ThemeItem> item, Func<ThemeItem, string> name, string selected)
        {
            var list = Enumerable.Range(1, count).Select(item).ToList();
            list.ForEach(t => t.ImageOpacity2 = name(t) == selected ? 1 : 0);
            return list;
        }

        public Task ShowTableList()
        {
            // Names run from "GameTable1" to "GameTable4", with images "GameTableTheme1" to
            // "GameTableTheme4".
            TableList = Themes(4, i => new ThemeItem { TableName = "GameTable" + i, TableImage = "GameTableTheme" + i, TableDisplayName = "Table " + i }, t => t.TableName, SelectedTable);
            return Task.CompletedTask;
        }

        public Task ShowFaceCardList()
        {
            // Two decks, from "facecards1" to "facecards2".
            CardList = Themes(2, i => new ThemeItem { CardName = "facecards" + i, FaceCardImage = "FaceCardTheme" + i, FaceCardDisplayName = "Deck " + i }, t => t.CardName, SelectedFaceCard);
            return Task.CompletedTask;
        }

        public Task ShowBackCardList()
        {
            // Four backs, each using its name as its image.
            BackCardList = Themes(4, i => new ThemeItem { BackCardName = "backcard" + i, BackCardImage = "backcard" + i }, t => t.BackCardName, SelectedBackCard);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Ticks by exact, case-sensitive string comparison, so "#ffffff" would not tick "#FFFFFF".
        /// </summary>
        static List<AllSoundType> Colors(string selected) =>
            ChatColors.Select((c, i) => new AllSoundType { SoundID = i.ToString(), BackColor = c, ImageOpacity2 = c == selected ? 1 : 0 }).ToList();

        public Task ShowPlayerColorList()
        {
            // Ticks the stored PlayerChatColor, not SelectedPlayerColor.
            _ChoosePlayerColor = Colors(PlayerChatColor);
            return Task.CompletedTask;
        }

        public Task ShowWinningTextColorList()
        {
            _ChooseWinningTextColor = Colors(WinningTextColor);
            return Task.CompletedTask;
        }

        /// <summary>The chat colours for the dealer's messages.</summary>
        public List<AllSoundType> ShowDealerColorList() => Colors(DealerChatColor);

        /// <summary>
        /// Throws if the answer is not a JSON object.
        /// </summary>
        static async Task<JObject> Call(string api, object request)
        {
            return JObject.Parse(await WebServiceCall.GetDataFromAPI(api, request));
        }

        void SetProfileImage(string source)
        {
            ProfileImageSource = source;
            App.objMainUserViewModel.ProfileImageSource = source;
        }

        /// <summary>The player's picture, as the server keeps it.</summary>
        public async Task GetProfileImage()
        {
            try
            {
                var answer = await Call("GetProfileImage", new { App.objMainUserViewModel.UserEmail });
                // A missing ProfileImage field gives a null source.
                SetProfileImage((string)answer["ProfileImage"]);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel GetProfileImage " + ex.Message);
            }
        }

        /// <summary>Makes the built-in avatar AvatarName the player's picture.</summary>
        public async Task SavePlayerAvatar()
        {
            // No try here, so failures reach the caller, unlike GetProfileImage.
            var answer = await Call("SavePlayerAvatar", new { App.objMainUserViewModel.UserEmail, AvatarName });
            SetProfileImage((string)answer["ProfileImage"]);
        }

        /// <summary>Sends the picture in ImageArray as the player's picture.</summary>
        public async Task UploadProfileImage()
        {
            var answer = await Call("UploadProfileImage", new { App.objMainUserViewModel.UserEmail, Image = Convert.ToBase64String(ImageArray) });
            SetProfileImage((string)answer["ProfileImage"]);
        }

        /// <summary>Sends the feedback in FeedbackType and FeedbackMessage; true when the server keeps it.</summary>
        public async Task<bool> SendFeedback()
        {
            var answer = await Call("SendFeedback", new { App.objMainUserViewModel.UserEmail, FeedbackType, Message = FeedbackMessage });
            // Casting to bool? turns a missing or null statusCode into false instead of throwing.
            return (bool?)answer["statusCode"] == true;
        }

        public async Task<FeedBackData> BindFeedBackList()
        {
            // Exceptions from the call or from deserializing reach the caller.
            return JsonConvert.DeserializeObject<FeedBackData>(await WebServiceCall.GetDataFromAPI("GetFeedbackList", new { App.objMainUserViewModel.UserEmail }));
        }

        public ProfilePageViewModel()
        {
            // ShowSoundList ticks its rows from these copied values.
            IsTurnEnd = SettingsImplementationChanges.IsTurnEnd;
            IsCardShuffle = SettingsImplementationChanges.IsCardShuffle;
            IsYourTurn = SettingsImplementationChanges.IsYourTurn;
            IsPlayerFold = SettingsImplementationChanges.IsPlayerFold;
            IsPlayerBet = SettingsImplementationChanges.IsPlayerBet;
            IsPlayerCheck = SettingsImplementationChanges.IsPlayerCheck;
            IsPlayerAllIn = SettingsImplementationChanges.IsPlayerAllIn;
            IsPlayerRaise = SettingsImplementationChanges.IsPlayerRaise;
            IsCardDeal = SettingsImplementationChanges.IsCardDeal;
            IsChipMove = SettingsImplementationChanges.IsChipMove;
        }
    }
}
