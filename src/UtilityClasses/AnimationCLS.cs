using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace MimeZo.UtilityClasses
{
    /// <summary>
    /// The app's shared art. The image files are not part of this source: each name is a blank
    /// placeholder until the art is added.
    /// </summary>
    public static class AnimationCLS
    {
        public static readonly ImageSource GameLobbyBG = ImageSource.FromFile("GameLobbyBG");
        public static readonly ImageSource HomeLobbyBG = ImageSource.FromFile("HomeLobbyBG");
        public static readonly ImageSource IconCircle_PopupPageClose = ImageSource.FromFile("IconCircle_PopupPageClose");
        public static readonly ImageSource Icon_PopupBackground = ImageSource.FromFile("Icon_PopupBackground");
        public static readonly ImageSource Icon_PopupFooter = ImageSource.FromFile("Icon_PopupFooter");
        public static readonly ImageSource Icon_PopupHeader = ImageSource.FromFile("Icon_PopupHeader");
        public static readonly ImageSource Icon_PopupPageClose = ImageSource.FromFile("Icon_PopupPageClose");
        public static readonly ImageSource Image_Bounty = ImageSource.FromFile("Image_Bounty");
        public static readonly ImageSource Image_Clock = ImageSource.FromFile("Image_Clock");
        public static readonly ImageSource Image_Cup = ImageSource.FromFile("Image_Cup");
        public static readonly ImageSource Image_DoubleUp = ImageSource.FromFile("Image_DoubleUp");
        public static readonly ImageSource Image_Fast = ImageSource.FromFile("Image_Fast");
        public static readonly ImageSource Image_LateReg = ImageSource.FromFile("Image_LateReg");
        public static readonly ImageSource Image_Private = ImageSource.FromFile("Image_Private");
        public static readonly ImageSource Image_Reentry = ImageSource.FromFile("Image_Reentry");
        public static readonly ImageSource Image_RowBg = ImageSource.FromFile("Image_RowBg");
        public static readonly ImageSource Image_SNG = ImageSource.FromFile("Image_SNG");
        public static readonly ImageSource Image_TourneyA = ImageSource.FromFile("Image_TourneyA");
        public static readonly ImageSource Image_TourneyR = ImageSource.FromFile("Image_TourneyR");
        public static readonly ImageSource Image_Turbo = ImageSource.FromFile("Image_Turbo");
        public static readonly ImageSource Image_User = ImageSource.FromFile("Image_User");
        public static readonly ImageSource Image_User1 = ImageSource.FromFile("Image_User1");
        public static readonly ImageSource MenuBackImage = ImageSource.FromFile("MenuBackImage");
        public static readonly ImageSource newrowbg = ImageSource.FromFile("newrowbg");
        /// <summary>The tournament lobby's game-type tab: "ALL", "TEXAS" or "OMAHA".</summary>
        public static string Tourneystatus = "ALL";

        /// <summary>Plays a game sound (its id names the sound file) at the chosen volume.</summary>
        public static void PlayGameSoundEffect(string soundId)
        {
            var player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current;
            player.Stop();
            player.Volume = double.Parse(SettingsImplementationChanges.MaxVolume, System.Globalization.CultureInfo.InvariantCulture);
            player.Load(soundId);
            player.Play();
        }

        /// <summary>A button's press: shrinks and grows back.</summary>
        public static async void ButtonPressAnimation(View view)
        {
            await view.ScaleTo(0.9, 100);
            await view.ScaleTo(1, 100);
        }

        /// <summary>The built-in avatars (Key: the name the server keeps) and the emoji sent at a table (Key: its code).</summary>
        public static readonly Dictionary<string, ImageSource> ObjDefaultAvatar = Enumerable.Range(1, 8).ToDictionary(i => "Avatar" + i, i => ImageSource.FromFile("Avatar" + i));
        public static readonly Dictionary<string, ImageSource> objEmojiSpriteBtn = Enumerable.Range(1, 8).ToDictionary(i => "Emoji" + i, i => ImageSource.FromFile("Emoji" + i));
    }
}
