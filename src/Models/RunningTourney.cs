using System.ComponentModel;

namespace MimeZo.Models
{
    /// <summary>A running tournament the player is in (the server's RUNNINGTOURNEY), as a row of AutoPopupTournament.</summary>
    public class RunningTourney : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        string checkBoxImage = "Tourney_TickOff";

        public string TournamentId { get; set; }
        public string TournamentName { get; set; }
        public string TournamentGameType { get; set; }
        public bool IsTourneyChecked { get; set; }
        public string TournamentCheckBoxImage
        {
            get => checkBoxImage;
            set { checkBoxImage = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TournamentCheckBoxImage))); }
        }
    }
}
