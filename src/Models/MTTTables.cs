using System.Collections.Generic;

namespace MimeZo.Models
{
    /// <summary>The server's tournament list (GetAllTournaments).</summary>
    public class MTTTables
    {
        public List<TourneyClass> MTTGameTables { get; set; }
    }

    /// <summary>A tournament row: what the home page's list shows and opens.</summary>
    public class TourneyClass
    {
        public string TourID { get; set; }
        public string TourName { get; set; }
        public string ColorCode { get; set; }
        public string ShowGameType { get; set; }
        public string Status { get; set; }
        public string StartAndTime { get; set; }
        public string WinningAmt { get; set; }
        public string BuyInPts { get; set; }
        public int Players { get; set; }
        public string Password { get; set; }
        public bool IsLateReg { get; set; }
        public bool IsPassword { get; set; }
        public bool IsTourbo { get; set; }
        public bool IsFast { get; set; }
        public bool IsReEntry { get; set; }
        public bool IsBounty { get; set; }
    }
}
