/*
 * Plain data classes with no logic: a history object holds a list of status entries, and each
 * entry holds its own list of per-player rows, giving three levels of nesting.
 */
using System.Collections.Generic;

namespace MimeZo.Models
{
    public class HandHistoryDetails
    {
        public HandLevelDetails ObjGamestatus { get; set; }
    }

    /// <summary>
    /// Derives from List, so it is itself the collection and adds no members of its own.
    /// </summary>
    public class HandLevelDetails : List<HandHDetails>
    {

    }

    public class HandHDetails
    {
		public string GameStatus { get; set; }
		public string ActionValues { get; set; }
        public double ActionAmount { get; set; }
		public string TransDate { get; set; }
		public List<HandPlayerDetails> GHH { get; set; }
    }

    public class HandPlayerDetails
    {
        public string Userid { get; set; }
        public string Nickname { get; set; }
        public string PlayerPosition { get; set; }
        public double PlayerCurrentCredit { get; set; }
        public string ActionType { get; set; }
        public double ActionAmount { get; set; }
    }
}
