namespace MimeZo.Models
{
    /// <summary>The rewards page the gift icon opens (GetRewardDetails).</summary>
    public class RewardDetails
    {
        public string Title { get; set; }
        public string PageLink { get; set; }
        public string Version { get; set; }
    }
}
