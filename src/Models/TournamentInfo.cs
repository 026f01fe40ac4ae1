/*
 * Data for one tournament's details page. TournamentInfo extends the lobby row TourneyClass, which
 * in turn extends callresult, with ways to pay, registration flags, a bounty, and the player and
 * table lists. The file also holds the player's registration status and a ticket number class.
 */
using System.Collections.Generic;

namespace MimeZo.Models
{
    /// <summary>A tournament as the server's GetTournamentDetails gives it: the row, the ways to pay, the bounty,
    /// the players and the tables.</summary>
    public class TournamentInfo : TourneyClass
    {
        public string GenericTicket { get; set; }
        public string SpecificTicket { get; set; }
        public string Tournamentid { get; set; }
        public string BuyIn { get; set; }
        public double TourneyChips { get; set; }
        public double VipPoints { get; set; }
        /// <summary>
        /// IsFreeRoll and AcceptTicket are strings, not bools, and BuyIn is text while TourneyChips
        /// and VipPoints are numbers.
        /// </summary>
        public string IsFreeRoll { get; set; }
        public string AcceptTicket { get; set; }
        public bool IsAllowRegWithTournyChip { get; set; }
        public bool IsAllowRegWithVIPPoints { get; set; }
        /// <summary>
        /// On the details page, IsRegistered chooses between the Register and Unregister text and
        /// popup, while IsRegistering sets the button's visibility.
        /// </summary>
        public bool IsRegistered { get; set; }
        public bool IsRegistering { get; set; }
        /// <summary>
        /// A null Bounty makes the details page's Bounty Info button do nothing.
        /// </summary>
        public BountyInfo Bounty { get; set; }
        /// <summary>
        /// PlayerList and TableList feed the details page's two lists through the bindings
        /// Details.PlayerList and Details.TableList.
        /// </summary>
        public List<TournamentPlayer> PlayerList { get; set; }
        public List<TournamentTable> TableList { get; set; }
    }

    public class BountyInfo
    {
        public string BountyType { get; set; }
        public string BountyFees { get; set; }
        public string BountyPlayer { get; set; }
        public string BountyPool { get; set; }
        public string BountyDesc { get; set; }
    }

    public class TournamentPlayer
    {
        public string ProfileImageURL { get; set; }
        public string Players { get; set; }
        public double Chips { get; set; }
        public string TicketPayout { get; set; }
        public int Sr { get; set; }
        public string ShowTableId { get; set; }
        public string Bounty { get; set; }
        public bool IsBounty { get; set; }
    }

    public class TournamentTable
    {
        /// <summary>
        /// IsPlayerSeated is kept per table, alongside its player count Cnt and total chips
        /// TTChips.
        /// </summary>
        public bool IsPlayerSeated { get; set; }
        public string TableID { get; set; }
        public int Cnt { get; set; }
        public double TTChips { get; set; }
        public string CurrentLevel { get; set; }
    }

    /// <summary>Whether the player may register (REGALWD "Y") and the least balance it takes.</summary>
    public class PlayerRegStatus
    {
        public string REGALWD { get; set; }
        public string MinLimit { get; set; }
        public string WithOutTicket { get; set; }
    }

    public class TourTicket
    {
        public string TicketNo { get; set; }
    }
}
