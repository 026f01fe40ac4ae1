namespace MimeZo.Models
{
    /// <summary>What the player notes about another player: a colour, a tag and whether the other is muted.</summary>
    public class PlayerNoteDetails
    {
        public string PlayerColorCode { get; set; }
        public string PlayerTagText { get; set; }
        public bool IsMutePlayer { get; set; }
    }

    /// <summary>Another player's career figures, shown at the table.</summary>
    public class ProfileDataOnTable
    {
        public double VPIP { get; set; }
        public string TotalHands { get; set; }
        public string TotalGames { get; set; }
    }
}
