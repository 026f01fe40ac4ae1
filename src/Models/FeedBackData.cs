using System.Collections.Generic;

namespace MimeZo.Models
{
    /// <summary>The feedback the player has sent, as the server lists it.</summary>
    public class FeedBackData
    {
        public List<FeedBackItem> ObjFeedBackList { get; set; }
    }

    public class FeedBackItem
    {
        public string FeedbackTypeDetail { get; set; }
        public string Message { get; set; }
    }

    /// <summary>One session of the player's career.</summary>
    public class CareerSession
    {
        public System.DateTime StartDate { get; set; }
        public string Sessionid { get; set; }
        public int HandsCount { get; set; }
        public double Balance { get; set; }
    }
}
