/*
 * Checks sign-in from the login page, both accepted and refused, and checks that closing the app
 * from the main page logs out at the server, each test in its own HostSession.
 */
using Xunit;

namespace MimeZo.Tests
{
    public class SignInTests
    {
        [Fact]
        public void SignInAcceptedShowsTheMainPageWithTheUsersValues()
        {
            using (var host = new HostSession())
            {
                Assert.Contains("LoginPage", host.Start);
                string screen = host.SignIn("alice@mimezo.test", "alice123");
                Assert.Contains("server: LOGIN alice@mimezo.test", screen);
                // The sign-in screen still carries a popup; once it is closed, the home tab shows
                // the account's chips and VIP points.
                screen = host.Send("tap ImgClosePopup");
                Assert.Contains("tabs: [Home]", screen);
                Assert.Contains("Chips 2500", screen);
                Assert.Contains("lblVIPPoints Label  120", screen);
            }
        }

        [Fact]
        public void SignInRefusedShowsTheReasonAndStaysOnTheSignInPage()
        {
            using (var host = new HostSession())
            {
                string screen = host.SignIn("alice@mimezo.test", "wrong");
                Assert.Contains("LoginPage", screen);
                Assert.Contains("lblError Label Invalid email or password", screen);
            }
        }

        [Fact]
        public void ClosingTheAppFromTheMainPageLogsOutAtTheServer()
        {
            using (var host = new HostSession())
            {
                host.SignIn("bob@mimezo.test", "bob123");
                // Back on the main page asks whether to close the app instead of leaving the page,
                // and No keeps the app open.
                Assert.Contains("CloseApplicationPopup", host.Send("back"));
                host.Send("tap ImgNo");
                // After a "No" the next back asks again.
                Assert.Contains("ImgYes SubmitImage Yes", host.Send("back"));
                // Only Yes sends LOGOUT, and the same screen reports the app closed.
                string screen = host.Send("tap ImgYes");
                Assert.Contains("server: LOGOUT bob@mimezo.test", screen);
                Assert.Contains("app closed", screen);
            }
        }
    }
}
