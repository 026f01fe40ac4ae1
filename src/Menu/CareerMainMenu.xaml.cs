/*
 * Runs a career menu with two collapsible lists, a lobby of ring-game variants and a global list
 * of tournaments, and reports each entry the user taps. Each entry is drawn as a pair of overlaid
 * images, a plain one and one whose name ends in 1, and the chosen entry is shown by opacity
 * alone: its 1 image at 1 and its partner at 0. Each entry handler marks its own pair, resets the
 * other eight, then raises ClubItemClicked with a fixed game-type string, so the host decides what
 * to do next. Two header handlers swap Up and Down arrow images and show or hide LobbyMenu and
 * GlobalMenu, so that after any of them runs at most one of those two is visible.
 */
using Plugin.SimpleAudioPlayer;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Timers;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using MimeZo.Models;

namespace MimeZo.Views.Menu
{
    /// <summary>
    /// Receives the game-type string an entry handler passes, such as CashGameTexas or GlobalMTT;
    /// the handlers here pass only string literals.
    /// </summary>
    public delegate void CareerMenuDelegate(string GameType);

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareerMainMenu : ContentView
    {
        /// <summary>
        /// Raised on every entry tap, including a tap on the entry that is already selected,
        /// because each handler raises it outside its opacity check.
        /// </summary>
        public event CareerMenuDelegate ClubItemClicked;

        public CareerMainMenu()
        {
            InitializeComponent();

            // Binding to itself lets bindings declared in the XAML resolve against this view's own
            // members.
            this.BindingContext = this;

            // Starts with the lobby list open and the global list closed; the arrow images'
            // opacities are not set here, and the header handlers act only when one arrow of a
            // pair is exactly 1.
            LobbyMenu.IsVisible = true;
            

            GlobalMenu.IsVisible = false;   
        }

 
        void OnCashGameTexasClick(object sender, EventArgs args)
        {
            // The check reads this entry's selected image: at 0 the entry is not yet chosen, so
            // all nine pairs are rewritten; at 1 nothing changes on screen. Exact equality on the
            // double works with these handlers, which only ever write 0 or 1.
            if (RB_TexasImageLB1.Opacity == 0)
            {
                RB_TexasImageLB1.Opacity = 1;
                RB_TexasImageLB.Opacity = 0;

                // Each other pair goes back to plain at 1 and selected at 0; leaving one out would
                // let two entries look chosen at once.
                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;

                RB_O6Card.Opacity = 1;
                RB_O6Card1.Opacity = 0;
            }

            // Sends the fixed string whether or not the branch above ran.
            ClubItemClicked("CashGameTexas");
        }


        void OnCashGameOmahaClick(object sender, EventArgs args)
        {
            // Same pattern as the Texas entry, keyed on the Omaha pair's selected image.
            if (RB_OmahaImageLB1.Opacity == 0)
            {
                RB_OmahaImageLB1.Opacity = 1;
                RB_OmahaImageLB.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;

                RB_O6Card.Opacity = 1;
                RB_O6Card1.Opacity = 0;
            }

            ClubItemClicked("CashGameOmaha");
        }

        void OnCashGameTexasRITClick(object sender, EventArgs args)
        {
            // Same pattern for the Texas RIT entry. The string it sends is CashGameTexasRTI, and
            // any listener comparing strings must use that exact spelling.
            if (RB_TRIT1.Opacity == 0)
            {
                RB_TRIT.Opacity = 0;
                RB_TRIT1.Opacity = 1;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;

                RB_O6Card.Opacity = 1;
                RB_O6Card1.Opacity = 0;
            }

            ClubItemClicked("CashGameTexasRTI");
        }

        void OnCashGameOmahaRITClick(object sender, EventArgs args)
        {
            if (RB_ORIT1.Opacity == 0)
            {
                // Marks the Omaha RIT pair, then resets the other eight pairs as the other entry
                // handlers do.
                RB_ORIT.Opacity = 0;
                RB_ORIT1.Opacity = 1;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;

                RB_O6Card.Opacity = 1;
                RB_O6Card1.Opacity = 0;
            }

            ClubItemClicked("CashGameOmahaRTI");
        }

        void OnCashGameOmaha5CardClick(object sender, EventArgs args)
        {
            // Marks the five-card entry; its neighbour ORIT5Card is a separate pair and is reset
            // here like any other.
            if (RB_O5Card1.Opacity == 0)
            {
                RB_O5Card.Opacity = 0;
                RB_O5Card1.Opacity = 1;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_O6Card.Opacity = 1;
                RB_O6Card1.Opacity = 0;
            }

            ClubItemClicked("CashGameOmaha5Card");
        }

        void OnCashGameOmaha6CardClick(object sender, EventArgs args)
        {
            if (RB_O6Card1.Opacity == 0)
            {
                // For example, with Omaha chosen (OmahaImageLB1 at 1), a tap here sets O6Card1 to
                // 1 and O6Card to 0, and returns OmahaImageLB1 to 0 and OmahaImageLB to 1.
                RB_O6Card.Opacity = 0;
                RB_O6Card1.Opacity = 1;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;
            }

            ClubItemClicked("CashGameOmaha6Card");
        }

        void OnCashGameOmahaRIT5CardClick(object sender, EventArgs args)
        {
            // Marks the ORIT5Card pair and clears the others, including the plain five-card pair
            // beside it.
            if (RB_ORIT5Card1.Opacity == 0)
            {
                RB_ORIT5Card.Opacity = 0;
                RB_ORIT5Card1.Opacity = 1;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_O6Card.Opacity = 1;
                RB_O6Card1.Opacity = 0;
            }

            ClubItemClicked("CashGameOmahaRIT5Card");
        }



        /// <summary>
        /// The tournament entries, like the ring-game ones, reset every other entry before marking
        /// themselves.
        /// </summary>
        void OnGlobalSNGClick(object sender, EventArgs args)
        {
            // A tournament pick clears the ring-game pairs too, although those sit under the other
            // header, so after this branch only the SNG pair is marked among the nine.
            if (RB_SNGGTImage1.Opacity == 0)
            {
                RB_SNGGTImage1.Opacity = 1;
                RB_SNGGTImage.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_MTTGTImage.Opacity = 1;
                RB_MTTGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;

                RB_O6Card.Opacity = 1;
                RB_O6Card1.Opacity = 0;
            }

            // The tournament strings carry a Global prefix, unlike the CashGame strings of the
            // lobby entries.
            ClubItemClicked("GlobalSNG");
        }

        void OnGlobalMTTClick(object sender, EventArgs args)
        {
            if (RB_MTTGTImage1.Opacity == 0)
            {
                // Mirrors the SNG handler for the MTT pair; the SNG pair is reset here in its
                // place.
                RB_MTTGTImage1.Opacity = 1;
                RB_MTTGTImage.Opacity = 0;

                RB_TexasImageLB.Opacity = 1;
                RB_TexasImageLB1.Opacity = 0;

                RB_OmahaImageLB.Opacity = 1;
                RB_OmahaImageLB1.Opacity = 0;

                RB_SNGGTImage.Opacity = 1;
                RB_SNGGTImage1.Opacity = 0;

                RB_TRIT.Opacity = 1;
                RB_TRIT1.Opacity = 0;

                RB_ORIT.Opacity = 1;
                RB_ORIT1.Opacity = 0;

                RB_O5Card.Opacity = 1;
                RB_O5Card1.Opacity = 0;

                RB_ORIT5Card.Opacity = 1;
                RB_ORIT5Card1.Opacity = 0;

                RB_O6Card.Opacity = 1;
                RB_O6Card1.Opacity = 0;
            }

            // Raised even when MTT was already marked, as with every entry.
            ClubItemClicked("GlobalMTT");
        }


        void OnLobbyClick(object sender, EventArgs args)
        {
            // UpLG at 1 means the lobby is collapsed, so this branch expands it: DownLG shows,
            // LobbyMenu appears, and the global header is forced to its collapsed look with
            // GlobalMenu hidden.
            if (UpLG.Opacity == 1)
            {
                DownLG.Opacity = 1;
                UpLG.Opacity = 0;

                LobbyMenu.IsVisible = true;

                DownGT.Opacity = 0;
                UpGT.Opacity = 1;

                GlobalMenu.IsVisible = false;
                // tornament is hidden together with GlobalMenu, matching OnGlobalClick, which
                // shows and hides the two together.
                tornament.IsVisible = false;
            }
            else if (DownLG.Opacity == 1)
            {
                // DownLG at 1 means the lobby is open, so a second tap collapses it; GlobalMenu is
                // hidden as well, leaving both lists closed. If neither arrow is exactly 1,
                // neither branch runs.
                DownLG.Opacity = 0;
                UpLG.Opacity = 1;

                LobbyMenu.IsVisible = false;

                DownGT.Opacity = 0;
                UpGT.Opacity = 1;

                GlobalMenu.IsVisible = false;
            }
        }

        void OnGlobalClick(object sender, EventArgs args)
        {
            // UpGT at 1 means the global list is collapsed; expanding it also collapses the lobby
            // header and hides LobbyMenu, so the two lists never show together.
            if (UpGT.Opacity == 1)
            {
                DownLG.Opacity = 0;
                UpLG.Opacity = 1;

                LobbyMenu.IsVisible = false;

                DownGT.Opacity = 1;
                UpGT.Opacity = 0;

                GlobalMenu.IsVisible = true;
                // tornament is shown along with GlobalMenu and hidden with it in the branch below.
                tornament.IsVisible = true;
            }
            else if (DownGT.Opacity == 1)
            {
                // DownGT at 1 means the global list is open, so this tap closes it; the lobby
                // stays closed, leaving both lists collapsed.
                DownLG.Opacity = 0;
                UpLG.Opacity = 1;

                LobbyMenu.IsVisible = false;

                DownGT.Opacity = 0;
                UpGT.Opacity = 1;

                GlobalMenu.IsVisible = false;
                tornament.IsVisible = false;
            }
        }
    }
}
