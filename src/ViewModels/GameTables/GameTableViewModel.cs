/*
 * Follows one table over the player's game-server socket. The constructor subscribes to the
 * socket's message and connection-lost events. OnServerMessage drops every message whose second
 * field is not this table's id; the rest update the bound properties and raise TableEvent or
 * TableMessage for the page. Commands go out as tab-separated lines: the command name, then the
 * table id, then a newline. Dispose removes both handlers, and the page must call it when it
 * closes because the socket outlives the table.
 */
using System;
using MimeZo.UtilityClasses;
using MimeZo.WebCall;

namespace MimeZo.ViewModels.GameTables
{
    /// <summary>
    /// One table's state as the server tells it (JOINTABLE, DEALCARDS, HANDEND, LEAVETABLE), and the
    /// player's commands to it. TableEvent tells the page: JOINED, DEAL, HANDEND, LOST (the connection) or CLOSE;
    /// TableMessage hands it the table's other messages (offers, a winner notice, an emoji).
    /// </summary>
    public class GameTableViewModel : BaseViewModel, IDisposable
    {
        public event Action<string> TableEvent;
        public event Action<string[]> TableMessage;

        /// <summary>
        /// The socket is taken from the signed-in player's view model, so each open table listens
        /// on the same connection as MainUserViewModel. Every table receives every message and has
        /// to filter by id.
        /// </summary>
        readonly AsyncSocketClient socket = App.objMainUserViewModel.objAsyncSocketClient;
        public string TableId { get; }
        /// <summary>
        /// Set from the number of comma-separated names in the JOINTABLE players field. For
        /// example, "ann,bob,cy" gives 3.
        /// </summary>
        public int SeatedCount;
        /// <summary>The JOINTABLE answer: the players, the game, buy-ins, limit and rake; at a tournament's table, the player's rank.</summary>
        public string[] Facts;

        string tableName, tableInfo, players, handText, myCards, status;
        /// <summary>
        /// Both start from the theme names stored on the device.
        /// </summary>
        string tableDealCard = SettingsImplementationChanges.BACKCARDNAME, tableImage = SettingsImplementationChanges.TABLENAME;
        bool isInHand;
        public string TableName { get => tableName; set => Set(ref tableName, value); }
        public string TableInfo { get => tableInfo; set => Set(ref tableInfo, value); }
        public string Players { get => players; set => Set(ref players, value); }
        public string HandText { get => handText; set => Set(ref handText, value); }
        public string MyCards { get => myCards; set => Set(ref myCards, value); }
        public string Status { get => status; set => Set(ref status, value); }
        /// <summary>The back of the cards being dealt.</summary>
        public string TableDealCard { get => tableDealCard; set => Set(ref tableDealCard, value); }
        public string TableImage { get => tableImage; set => Set(ref tableImage, value); }
        public bool IsInHand { get => isInHand; set => Set(ref isInHand, value); }

        public GameTableViewModel(string tableId)
        {
            TableId = tableId;
            // A placeholder until a successful JOINTABLE replaces it with the server's name in
            // fields[3].
            TableName = "Table " + tableId;
            // Dispose has to undo these two subscriptions, or the handlers keep running after the
            // page is gone.
            socket.MessageReceived += OnServerMessage;
            socket.ConnectionLost += OnConnectionLost;
        }

        /// <summary>
        /// When SendCommand is null the send does nothing.
        /// </summary>
        public void Send(string line) => socket.SendCommand?.Execute(line);

        public void JoinTable() => Send("JOINTABLE\t" + TableId + "\n");

        public void Fold() => Send("FOLD\t" + TableId + "\n");

        /// <summary>Leaves at the server; with no connection the table just closes.</summary>
        public void LeaveTable()
        {
            // Without a SendCommand nothing reaches the server, so no LEAVETABLE reply would ever
            // raise CLOSE. It is raised here directly instead.
            if (socket.SendCommand == null)
                TableEvent?.Invoke("CLOSE");
            else
                Send("LEAVETABLE\t" + TableId + "\n");
        }

        void OnServerMessage(string[] fields)
        {
            try
            {
                // The length check must come first so that fields[1] can be read. Messages for
                // other tables end here.
                if (fields.Length < 2 || fields[1] != TableId)
                    return;
                switch (fields[0])
                {
                    case "JOINTABLE":
                        // On failure fields[3] holds the server's reason. A missing field throws
                        // IndexOutOfRangeException, which the catch below logs, and the message is
                        // dropped.
                        if (fields[2] != "SUCCESS")
                        {
                            CustomToast.ShortMessage(fields[3]);
                            TableEvent?.Invoke("CLOSE");
                            break;
                        }
                        // Success layout: fields[3] is the name, fields[4] the blinds and
                        // fields[5] the players. The whole array is kept in Facts for the page's
                        // further reads.
                        TableName = fields[3];
                        TableInfo = "Blinds " + fields[4];
                        Players = "Players: " + fields[5];
                        SeatedCount = fields[5].Split(',').Length;
                        Facts = fields;
                        TableEvent?.Invoke("JOINED");
                        break;
                    case "DEALCARDS":
                        // fields[2] is the hand number; fields[3] and fields[4] are the player's
                        // two cards.
                        HandText = "Hand #" + fields[2];
                        MyCards = "Your cards: " + fields[3] + " " + fields[4];
                        Status = "";
                        IsInHand = true;
                        // The hand number and the has-cards flag are also copied to static
                        // ModCommon state. The flag is set to 1 here and reset to 0 at HANDEND.
                        ModCommon.TableCurrentHandNo = fields[2];
                        ModCommon.IsPlayerHasCards = 1;
                        TableEvent?.Invoke("DEAL");
                        break;
                    case "HANDEND":
                        MyCards = "";
                        // fields[3] carries the hand's result text.
                        Status = fields[3];
                        IsInHand = false;
                        ModCommon.IsPlayerHasCards = 0;
                        TableEvent?.Invoke("HANDEND");
                        break;
                    case "LEAVETABLE":
                        TableEvent?.Invoke("CLOSE");
                        break;
                    default:
                        // Any other message type for this table is passed to the page without
                        // parsing.
                        TableMessage?.Invoke(fields);
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableViewModel-OnServerMessage " + ex.Message);
            }
        }

        /// <summary>
        /// Not filtered by table, so every open table receives LOST.
        /// </summary>
        void OnConnectionLost() => TableEvent?.Invoke("LOST");

        public void Dispose()
        {
            socket.MessageReceived -= OnServerMessage;
            socket.ConnectionLost -= OnConnectionLost;
        }
    }
}
