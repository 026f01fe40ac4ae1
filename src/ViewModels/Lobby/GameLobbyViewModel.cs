using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using MimeZo.Models;
using MimeZo.UtilityClasses;
using MimeZo.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace MimeZo.ViewModels.Lobby
{
    public enum LeaderBoardTypes { FreePlay, Weekly }

    /// <summary>The lobbies' data from the server.</summary>
    public class GameLobbyViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>Asks the page to reload its tournament list.</summary>
        public event Action UpdateTournamentLobby;

        bool isBusy, isRefreshing;
        public bool IsBusy { get => isBusy; set => Set(ref isBusy, value); }
        public bool IsRefreshing { get => isRefreshing; set => Set(ref isRefreshing, value); }
        public LeaderBoardTypes SelectedLeaderBoardType { get; set; }

        /// <summary>Pull to refresh: the page reloads its list.</summary>
        public ICommand RefreshCommand => new Command(() =>
        {
            UpdateTournamentLobby?.Invoke();
            IsRefreshing = false;
        });

        void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>The upcoming tournaments; null when the server gives none.</summary>
        public async Task<MTTTables> GetAllTournaments()
        {
            try
            {
                IsBusy = true;
                return JsonConvert.DeserializeObject<MTTTables>(await WebServiceCall.GetDataFromAPI("GetAllTournaments",
                    new { App.objMainUserViewModel.UserEmail, SkinId = App.objMainUserViewModel.SkinID }));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel GetAllTournaments " + ex.Message);
                return null;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task<RewardDetails> GetRewardDetails()
        {
            try
            {
                return JsonConvert.DeserializeObject<RewardDetails>(await WebServiceCall.GetDataFromAPI("GetRewardDetails",
                    new { App.objMainUserViewModel.UserEmail, SkinId = App.objMainUserViewModel.SkinID }));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel GetRewardDetails " + ex.Message);
                return null;
            }
        }
    }
}
