/*
 * Checks on the app screen that the terms page opened from settings keeps Continue disabled until
 * the box is ticked and stays open on back. Continuing afterwards returns to settings and records
 * the acceptance.
 */
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Ubase.Utility;
using Xunit;

namespace TELVIDEX.Tests
{
    [Collection("Schermo")]
    public class EulaTests
    {
        [Fact]
        public void TermsMustBeAcceptedToGoOnAndBackStaysOnThem()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                // Called with false so the terms start out unaccepted before the page opens.
                AttivazioneManager.IsAccettato(false);
                schermo.Host.Start(typeof(ImpostazioniPage));
                var eula = schermo.Host.Run("tap buttoneula");
                Assert.Contains("continuaButton Button \"Continue\" disabled", eula);
                Assert.Contains("accettoCheckBox CheckBox [ ]", eula);
                Assert.Contains("activity: EulaPage", schermo.Host.Run("back"));

                Assert.Contains("continuaButton Button \"Continue\"\n", schermo.Host.Run("check accettoCheckBox"));
                Assert.Contains("activity: ImpostazioniPage", schermo.Host.Run("tap continuaButton"));
                Assert.True(AttivazioneManager.IsAccettato());
            }
        }
    }
}
