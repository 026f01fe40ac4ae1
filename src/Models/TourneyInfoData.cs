namespace MimeZo.Models
{
    /// <summary>Names a tournament in a request.</summary>
    public class TourneyLobbyFilter
    {
        public string TourId { get; set; }
    }

    /// <summary>A running tournament's facts, shown at its table.</summary>
    public class GetTourneyData
    {
        public string Gametype { get; set; }
        public string Limit { get; set; }
        public string MoveTime { get; set; }
        public string BonusTime { get; set; }
        public string CurrentLevel { get; set; }
        public string NextLevel { get; set; }
        public string CurrentPlacesPaid { get; set; }
        public string TotalPrize { get; set; }
        public string LargestStack { get; set; }
        public string AverageStack { get; set; }
    }

    /// <summary>The server's offer of a rebuy or an add-on to a tournament player.</summary>
    public class TournamentRebuyAddOnData
    {
        public string HeaderText { get; set; }
        public int TotalTime { get; set; }
        public string EligibleBalance { get; set; }
        public string RubuyCost { get; set; }
        public string ChipsToAdded { get; set; }
        public string TotalRebuys { get; set; }
        public bool IsDeactivateRebuy { get; set; }
        public string AddOnChips { get; set; }
        public string AddOnAmount { get; set; }
    }
}
