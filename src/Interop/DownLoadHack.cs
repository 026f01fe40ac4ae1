/*
 * Runs one 30-second timer that calls the tournament lobby's time30sec while the running flag is
 * set. downloadCancel clears the flag, so at the next tick the callback returns false and the
 * timer ends.
 */
using MimeZo.Views.Lobby;
using Xamarin.Forms;

namespace MimeZo.Interop
{
    /// <summary>Refreshes the tournament lobby on screen every 30 seconds, from start to cancel.</summary>
    public static class DownLoadHack
    {
        static bool running;

        public static void downloadStart()
        {
            // A second start while running adds no further timer.
            if (running)
            {
                return;
            }
            running = true;
            Device.StartTimer(System.TimeSpan.FromSeconds(30), () =>
            {
                if (running)
                {
                    NewTourneyLobby.ContentPageLobby?.time30sec();
                }
                return running;
            });
        }

        public static void downloadCancel()
        {
            running = false;
        }
    }
}
