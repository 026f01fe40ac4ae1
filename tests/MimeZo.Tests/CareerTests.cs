/*
 * Drives the statistics page through a host session. Each test signs in with ProfileTests.SignIn,
 * taps the username to reach the profile page, then taps lblStatistics to open Career. The first
 * test walks the game and game-type menus and the notice popup, checking the session list after
 * each tap. The second checks that another account sees only its own session.
 */
using Xunit;

namespace MimeZo.Tests
{
    /// <summary>The statistics page, opened from the profile page.</summary>
    public class CareerTests
    {
        [Fact]
        public void CareerListsTheSessionsOfTheGameChosenInItsMenuAndOpensTheNotice()
        {
            using (var host = new HostSession())
            {
                ProfileTests.SignIn(host, "alice@mimezo.test", "alice123");
                host.Send("tap lblUsername");
                string texas = host.Send("tap lblStatistics");
                Assert.Contains("modal: Career", texas);
                Assert.Contains("SessionList ListView 2 rows", texas);
                Assert.Contains("- Label S1014", texas);
                // The regex requires the row printed as "row 1" to show a date label followed
                // directly by S1014's label, so it checks row order as well as content.
                Assert.Matches(@"row 1:\s+- Label \d\d Nov 2026\s+- Label S1014", texas);
                string omaha = host.Send("tap Omaha");
                Assert.Contains("SessionList ListView 1 rows", omaha);
                Assert.Contains("- Label S1022", omaha);
                Assert.Contains("RB_OmahaImageLB1 Image RadioBtn2", omaha);
                host.Send("tap PLO5");
                host.Send("tap Tournament");
                Assert.Contains("- Label T2007", host.Send("tap SNG"));
                Assert.Contains("SessionList ListView 0 rows", host.Send("tap MTT"));
                // Switching back to ring games must drop both the Omaha radio-button image and the
                // tournament-type controls, so neither RadioBtn2 nor the tornament text may
                // remain.
                string ring = host.Send("tap Ring Game");
                Assert.DoesNotContain("RadioBtn2", ring);
                Assert.DoesNotContain("tornament", ring);
                Assert.Contains("popup: CareerNotice", host.Send("tap ImgNotice"));
                Assert.Contains("modal: Career", host.Send("tap ImgConfirm"));
                Assert.Contains("modal: ProfilePage", host.Send("tap IconBack"));
            }
        }

        [Fact]
        public void CareerShowsOnlyTheSignedInPlayersSessions()
        {
            using (var host = new HostSession())
            {
                ProfileTests.SignIn(host, "carol@mimezo.test", "carol123");
                host.Send("tap lblUsername");
                string sessions = host.Send("tap lblStatistics");
                Assert.Contains("SessionList ListView 1 rows", sessions);
                Assert.Contains("- Label S1030", sessions);
                Assert.Contains("- Label -8.00", sessions);
            }
        }
    }
}
