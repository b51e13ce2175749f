/*
 * Tests of the settings page and of language loading. The first test changes settings on the page,
 * saves them, and reads them back from screens taken after a restart over the same folder. The
 * second loads each offered language, then restores English and the thread cultures.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.Utility;
using Xunit;

namespace TELVIDEX.Tests
{
    [Collection("Schermo")]
    public class ImpostazioniTests
    {
        [Fact]
        public void SettingsSavedOnThePageAreThereAfterARestart()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                var impostazioni = ImpostazioniManager.Impostazioni;
                // The start values are chosen so that each check toggles them: only-receivers off
                // shows [x] after the restart, and Bluetooth on shows [ ].
                impostazioni.SoloRiceventi = false;
                impostazioni.AttivaBT = impostazioni.AttivaTCP = true;
                // As a U-Prog discovery leaves them.
                impostazioni.UProgURI = "00:11:22:33:44:55";
                impostazioni.UProgName = "UPROG-1";
                // An empty IP list, so the list holds only the addresses added below.
                ConnectorManager.TCP.Impostazioni.RangeItems = new List<IpItem>();

                schermo.Host.Start(typeof(ImpostazioniPage));
                schermo.Host.Run("check chkbox_soloriceventi");
                schermo.Host.Run("tap Connections");
                schermo.Host.Run("check chkbox_bt");
                schermo.Host.Run("tap layoutTCP");
                schermo.Host.Run("type ipaddress 127.0.0.1");
                schermo.Host.Run("type ipport 1111");
                schermo.Host.Run("type password simpass12");
                schermo.Host.Run("tap buttonaddip");
                schermo.Host.Run("type ipaddress 127.0.0.2");
                schermo.Host.Run("tap buttonaddip");
                Assert.Contains("(1 rows)", schermo.Host.Run("item impIPListView 1"));
                Assert.Contains("Settings saved", schermo.Host.Run("tap buttonSavePref"));

                // Each command gives one screen, in order: settings, the Connections tab, the TCP
                // part and the U-Prog part.
                var schermate = Riavvio.Esegui(schermo.Cartella, "start ImpostazioniPage", "tap Connections", "tap layoutTCP", "tap U-Prog");
                Assert.Contains("chkbox_soloriceventi CheckBox [x]", schermate[0]);
                Assert.Contains("chkbox_bt CheckBox [ ]", schermate[1]);
                Assert.Contains("chkbox_tcp CheckBox [x]", schermate[1]);
                // the active connector (Bluetooth after a start) is described as the tab opens
                Assert.Contains("txtDesc TextView \"Connector BlueTooth", schermate[1]);
                Assert.Contains("\"127.0.0.1:1111\"", schermate[2]);
                Assert.DoesNotContain("127.0.0.2", schermate[2]);
                Assert.Contains("\"UPROG-1\"", schermate[3]);
            }
        }

        [Fact]
        public void EveryLanguageOfferedLoadsItsTexts()
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            var culturaUi = Thread.CurrentThread.CurrentUICulture;
            try
            {
                var codici = TraduzioniManager.GetLingue().Select(lingua =>
                {
                    // Cleared before each language, so a non-empty value proves that this language
                    // set it.
                    Testi.Esci = null;
                    TraduzioniManager.Imposta(lingua);
                    Assert.False(string.IsNullOrEmpty(Testi.Esci));
                    return TraduzioniManager.LinguaAttiva;
                });
                // The Select is lazy, so the languages are loaded here by ToArray, in the order
                // GetLingue returns them.
                Assert.Equal(new[] { "EN", "IT", "FR", "DE", "ES", "PT", "PL" }, codici.ToArray());
            }
            finally
            {
                // The text classes and cultures are static and shared with the other Schermo
                // tests, so they are put back even if an assertion fails.
                TraduzioniManager.Imposta("en");
                Thread.CurrentThread.CurrentCulture = cultura;
                Thread.CurrentThread.CurrentUICulture = culturaUi;
            }
        }
    }
}
