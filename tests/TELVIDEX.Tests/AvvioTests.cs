/*
 * Checks start-up on the screen host: the startup page shows the app name and version, the home
 * page follows within the wait, and its continue button opens the login page.
 */
using Xunit;

namespace TELVIDEX.Tests
{
    [Collection("Schermo")]
    public class AvvioTests
    {
        [Fact]
        public void SplashShowsTheVersionThenHomeLeadsToTheUserLogin()
        {
            using (var schermo = new Schermo())
            {
                var splash = schermo.Host.Start();
                Assert.Contains("activity: StartupPage", splash);
                Assert.Contains("\"U-Base2 2.0\"", splash);

                Assert.Contains("activity: HomePage", schermo.Attendi("activity: HomePage", 5));
                Assert.Contains("activity: LoginPage", schermo.Host.Run("tap continuaButton"));
            }
        }
    }
}
