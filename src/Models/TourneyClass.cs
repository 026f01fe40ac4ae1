using System;
using System.Collections.Generic;

namespace MimeZo.Models
{
    /// <summary>The tournament lobby's list: GetAllTournaments.</summary>
    public class MTTTables
    {
        public List<TourneyClass> MTTGameTables { get; set; }
    }

    /// <summary>A tournament's id and its current price.</summary>
    public class callresult
    {
        public string tid { get; set; }
        public long curprice { get; set; }
    }

    /// <summary>A row of the tournament lobby. status 4 is open for registration; myStatus 1 is registered.</summary>
    public class TourneyClass : callresult
    {
        public string TourID { get; set; }
        public string TourName { get; set; }
        public string GameType { get; set; }
        public string ColorCode { get; set; }
        public string ShowGameType { get; set; }
        public string Status { get; set; }
        public string StartAndTime { get; set; }
        public string WinningAmt { get; set; }
        public string BuyInPts { get; set; }
        public int Players { get; set; }
        public string HeaderImageURL { get; set; }
        public string Password { get; set; }
        public int ReBuys { get; set; }
        public int AddOns { get; set; }
        public bool IsSTT { get; set; }
        public bool IsLateReg { get; set; }
        public bool IsPassword { get; set; }
        public bool IsTourbo { get; set; }
        public bool IsFast { get; set; }
        public bool IsReEntry { get; set; }
        public bool IsBounty { get; set; }
        public bool IsDoubleUp { get; set; }
        public int status { get; set; }
        public int myStatus { get; set; }
    }

    /// <summary>The answer of CallService.</summary>
    public class CallServiceResult
    {
        public string message { get; set; }
    }

    public class CallService
    {
        public string tid { get; set; }
        public string otp { get; set; }
    }

    /// <summary>The platform's confirmation dialog: runs the action if the player agrees.</summary>
    public interface MessageInterface
    {
        void Show(string message, Action action);
    }
}
