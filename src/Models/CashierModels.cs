/*
 * Plain data classes for the cashier. They hold pending withdrawals as the server lists them, the
 * fields sent to cancel one, and the rows of the transactions list.
 */
using System;
using System.Collections.Generic;

namespace MimeZo.Models
{
    /// <summary>A pending withdrawal request, as the server lists it.</summary>
    public class PendingTransList
    {
        public string RequestId { get; set; }
        public string TransId { get; set; }
        public DateTime WithdrawDate { get; set; }
        public double Amount { get; set; }
        public string Status { get; set; }
    }

    public class PlayerPendingTransactions
    {
        /// <summary>
        /// Typed as IEnumerable, so readers can only enumerate the requests, not index or add to
        /// them.
        /// </summary>
        public IEnumerable<PendingTransList> ObjPendingTransactions { get; set; }
    }

    /// <summary>
    /// Names a request by both RequestId and TransactionId, alongside the skin id, nickname and IP
    /// address.
    /// </summary>
    public class CancelPendingRequestFilter
    {
        public int SkinId { get; set; }
        public string RequestId { get; set; }
        public string TransactionId { get; set; }
        public string NickName { get; set; }
        public string IPAddress { get; set; }
    }

    /// <summary>One row of the player's transactions on the cashier's dashboard.</summary>
    public class CashierTransaction
    {
        public DateTime TransDate { get; set; }
        public double Amount { get; set; }
        public string TransMode { get; set; }
        public string Source { get; set; }
    }
}
