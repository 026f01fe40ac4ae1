namespace MimeZo.Models
{
    /// <summary>The hand history's request: the player's hands at a kind of table, or one hand.</summary>
    public class HandHistoryFilter
    {
        public string UserEmail { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string Currency { get; set; }
        public int GameId { get; set; }
        public int CashType { get; set; }
        public string Limit { get; set; }
        public int HandId { get; set; }
        public int TournamentId { get; set; }
        public bool IsWinningHand { get; set; }
        public bool IsLosingHand { get; set; }
        public bool IsBigSlick { get; set; }
        public bool IsHighHand { get; set; }
        public bool Is3Bets { get; set; }
    }

    /// <summary>One hand of the hand history's list, as the server sends it.</summary>
    public class HandHistoryRow
    {
        public int HandNumber { get; set; }
        public string PlayerName { get; set; }
        public string Blinds { get; set; }
        public string GameId { get; set; }
        public string TourId { get; set; }
        public string HandGameId { get; set; }
        public string MyCard1 { get; set; }
        public string MyCard2 { get; set; }
        public string MyCard3 { get; set; }
        public string MyCard4 { get; set; }
        public string MyCard5 { get; set; }
        public string MyCard6 { get; set; }
        public string MyCard7 { get; set; }
        public string OpenCard1 { get; set; }
        public string OpenCard2 { get; set; }
        public string OpenCard3 { get; set; }
        public string OpenCard4 { get; set; }
        public string OpenCard5 { get; set; }
    }

    /// <summary>One hand of the replayer's list: its number, game, winner, pot and the winner's cards.</summary>
    public class VisualizerHand
    {
        public int HandID { get; set; }
        public string GameId { get; set; }
        public string WinnerName { get; set; }
        public double PotValue { get; set; }
        public string WinnerCards { get; set; }
    }
}
