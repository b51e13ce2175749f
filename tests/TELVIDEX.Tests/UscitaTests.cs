/*
 * Checks the two ways the app ends from the sites page. Back asks for confirmation, and only the
 * dialog's OK sets exit code 0. The logout entry of the menu ends it at once. ExitCode stays null
 * while the app is still running.
 */
using TELVIDEX.Android.Ubase.UI;
using Xunit;

namespace TELVIDEX.Tests
{
    [Collection("Schermo")]
    public class UscitaTests
    {
        [Fact]
        public void BackOnTheSitesAsksBeforeEndingTheAppAndTheMenuLogoutEndsIt()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                schermo.Host.Start(typeof(SitiPage));
                // The first back only shows the exit question.
                Assert.Contains("message \"Exit the application?\"", schermo.Host.Run("back"));
                // A second back closes the question without ending the app.
                schermo.Host.Run("back");
                Assert.Null(schermo.Host.ExitCode);
                schermo.Host.Run("back");
                // Back again reopens the question; OK ends the app with exit code 0.
                schermo.Host.Run("dialog OK");
                Assert.Equal(0, schermo.Host.ExitCode);
            }

            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                schermo.Host.Start(typeof(SitiPage));
                // The logout entry is picked from the menu after tapping the settings button;
                // tapping alone does not end the app.
                schermo.Host.Run("tap ImageButtonSettingsForm");
                Assert.Null(schermo.Host.ExitCode);
                schermo.Host.Run("menu menu_main_logout");
                Assert.Equal(0, schermo.Host.ExitCode);
            }
        }
    }
}
