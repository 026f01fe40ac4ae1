/*
 * Data holders for the cash-game lobby list: a wrapper around the server's table list and one row
 * per table.
 */
using System.Collections.Generic;

namespace MimeZo.Models
{
    /// <summary>The cash-game lobby's tables, as the server lists them.</summary>
    public class RingTables
    {
        public List<RingGameTable> RingGameTables { get; set; }
    }

    /// <summary>One ring table: a lobby row.</summary>
    public class RingGameTable
    {
        public int tableid { get; set; }
        public string TableName { get; set; }
        public int GameID { get; set; }
        public string Blinds { get; set; }
        public string MinMax { get; set; }
        public double Max_Limit { get; set; }
        public int Maxplayers { get; set; }
        public int AvlPlayers { get; set; }
        /// <summary>
        /// TotalPlayers is text, while Maxplayers and AvlPlayers are integers.
        /// </summary>
        public string TotalPlayers { get; set; }
        public bool IsPassword { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// IsFilterViewOpen sits on each row beside the server's fields and carries the row's own
        /// view state.
        /// </summary>
        public bool IsFilterViewOpen { get; set; }
    }
}
