/*
 * Loads one tournament's details, the player's registration status and the ticket list from the
 * server's web API. Each load goes through Call, which posts the user's email with a tournament id
 * and parses the JSON answer. A failed load gives a default result instead of an exception.
 * Details and the other backed properties are written through BaseViewModel's Set; TourID, the
 * ticket strings and playerRegStatus are plain properties. GetTournamentDetails and TourTicketList
 * use the TourID given to the constructor, while GetTournamentRegStatus takes its id as an
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.WebCall;
using Newtonsoft.Json;

namespace MimeZo.ViewModels.Tournament
{
    /// <summary>Raised when a registration popup is done, whatever the way out.</summary>
    public delegate void RegisterCommandDelegate();

    /// <summary>A tournament: its details from the server, and the player's registration status and tickets.</summary>
    public class TournamentViewModel : BaseViewModel
    {
        public TournamentViewModel(int TourID)
        {
            this.TourID = TourID;
        }

        public int TourID { get; set; }
        public string GenericTicket { get; set; }
        public string SpecificTicket { get; set; }
        public string IsFreeRoll { get; set; }
        public int TourFeeTotal { get; set; }
        public string WithOutTicket { get; set; }
        public PlayerRegStatus playerRegStatus { get; set; }
        public List<TourTicket> tourTickets { get; set; }

        string buyIn, ticketName, registerTicketNote;
        double tourneyChips, vipPoints;
        TournamentInfo details;
        public string BuyIn { get => buyIn; set => Set(ref buyIn, value); }
        public double TourneyChips { get => tourneyChips; set => Set(ref tourneyChips, value); }
        public double VipPoints { get => vipPoints; set => Set(ref vipPoints, value); }
        public string TicketName { get => ticketName; set => Set(ref ticketName, value); }
        public string RegisterTicketNote { get => registerTicketNote; set => Set(ref registerTicketNote, value); }
        public TournamentInfo Details { get => details; set => Set(ref details, value); }

        async Task<T> Call<T>(string api, long TourID)
        {
            try
            {
                // TourID here is the parameter, not the property, so the request body is for
                // example {"UserEmail": …, "TourID": 12}. GetDataFromAPI returns null on failure,
                // and DeserializeObject throws on null. That failure therefore ends in the catch
                // below as well: it is logged and gives default(T), which is null for the ticket
                // list.
                string answer = await WebServiceCall.GetDataFromAPI(api, new { App.objMainUserViewModel.UserEmail, TourID });
                return JsonConvert.DeserializeObject<T>(answer);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentViewModel " + api + " " + ex.Message);
                return default(T);
            }
        }

        public async Task GetTournamentDetails()
        {
            Details = await Call<TournamentInfo>("GetTournamentDetails", TourID);
        }

        public async Task GetTournamentRegStatus(long TourID)
        {
            playerRegStatus = await Call<PlayerRegStatus>("GetTournamentRegStatus", TourID);
            // A failed call leaves playerRegStatus null, so WithOutTicket becomes null too and
            // does not keep an earlier value.
            WithOutTicket = playerRegStatus?.WithOutTicket;
        }

        public Task<List<TourTicket>> TourTicketList()
        {
            return Call<List<TourTicket>>("GetTourTicketList", TourID);
        }
    }
}
