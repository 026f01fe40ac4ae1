namespace MimeZo.Views.GameTables.SubViews
{
    /// <summary>One player's row of a proposed tournament deal.</summary>
    public class DealDataClass
    {
        public string PlayerSrNo { get; set; }
        public string PlayerName { get; set; }
        public string PlayerPayout { get; set; }
        public string PlayerColor { get; set; }
    }
}
