/*
 * Drives the control unit page and checks what reaches the app model and the simulated device
 * memory. One test edits the current site's control unit with an unreadable date. Another reads a
 * board, edits a logic parameter, writes it, reads it back, moves the gate and adds a maintenance
 * record. The last runs a board that never answers the limits request. All three share the Schermo
 * collection, so xUnit runs them one at a time with the other screen tests.
 */
using System;
using System.Text.RegularExpressions;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Ubase.Utility;
using Xunit;

namespace TELVIDEX.Tests
{
    [Collection("Schermo")]
    public class CentraleTcpTests
    {
        /// <summary>
        /// Takes the number from the first "Position: N%" in the dump, so "Position: 42%" gives 42;
        /// with no match the group is empty and int.Parse throws, which fails the test.
        /// </summary>
        static int Posizione(string schermo)
        {
            return int.Parse(Regex.Match(schermo, "Position: (\\d+)%").Groups[1].Value);
        }

        [Fact]
        public void EditWithAnUnreadableNextMaintenanceDateKeepsTheStoredOneAndSavesTheRest()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                var centrale = PagineTests.SitoCorrente().Centrale;
                // Kept before editing, to show that an unreadable entry leaves the stored date as
                // it was.
                var prossima = centrale.DataManutenzioneProssima;
                schermo.Host.Start(typeof(CentralePage));
                schermo.Host.Run("tap General");
                schermo.Host.Run("tap btnEdit");
                schermo.Host.Run("type txtDescrizione Cancello nord");
                // Eight nines form no valid date, so saving must keep the stored one while still
                // taking the description typed above.
                schermo.Host.Run("type txtDataManutenzioneProssima 99999999");
                // The second tap on btnEdit ends editing and saves; the page must stay open rather
                // than fail.
                Assert.Contains("activity: CentralePage", schermo.Host.Run("tap btnEdit"));
                Assert.Equal("Cancello nord", centrale.Descrizione);
                Assert.Equal(prossima, centrale.DataManutenzioneProssima);
            }
        }

        [Fact]
        public void ControlUnitIsReadEditedWrittenAndReadBackAndItsCommandsMoveTheGate()
        {
            using (var dispositivo = new Dispositivo())
            using (var schermo = new Schermo())
            {
                var host = schermo.Host;
                // Opens the simulated board's control unit page; the two waits block until the
                // general tab is filled and the Read button label shows in the dump.
                dispositivo.ApriScheda(host, "centrale_btn");
                Dispositivo.Attendi(host, "EditText \"cancello 0\"");
                var generale = Dispositivo.Attendi(host, "btnLeggi Button \"Read\"\n");
                Assert.Contains("titoloLabel TextView \"POWER  v2.1\"", generale);
                Assert.Contains("ControlData \"" + Funzioni.GetDataStringa(new DateTime(2024, 6, 15)) + "\"", generale);
                Assert.Contains("EditText \"291\"", generale);
                // Tab 4 is the alarm list, which must hold 30 rows read from the board.
                Assert.Contains("allarmiListView ListView (30 rows)", host.Run("tap #4"));

                host.Run("tap #1");
                // Item 4 of the parameter list is the one edited below; its range ends at 255.
                Assert.Contains("labelMax TextView \"Maximum: 255\"", host.Run("item parametriListView 4"));
                host.Run("tap editParametriLogica");
                // Three taps on the plus button, and the assertions below expect the value 3 at
                // address 0x708 after the write.
                host.Run("tap piuButton");
                host.Run("tap piuButton");
                host.Run("tap piuButton");
                Assert.Contains("activity: CentralePage", host.Run("tap editParametriLogica"));
                host.Run("tap btnScrivi");
                Dispositivo.Attendi(host, "btnLeggi Button \"Read\"\n");
                var eeprom = dispositivo.Eeprom(0);
                Assert.Equal(3, eeprom[0x708]);
                // The write also stores today's date in bytes 856 to 858 as day, month and year
                // minus 2000.
                Assert.Equal(new byte[] { (byte)DateTime.Now.Day, (byte)DateTime.Now.Month, (byte)(DateTime.Now.Year - 2000) }, new[] { eeprom[856], eeprom[857], eeprom[858] });

                host.Run("tap btnLeggi");
                var letta = Dispositivo.Attendi(host, "btnLeggi Button \"Read\"\n");
                // Reading back shows 3 next to "Partial opening time", so the value went through
                // the device and not only the page.
                Assert.Matches("Partial opening time\"\n *ParametroValore TextView \"3\"", letta);

                host.Run("tap #3");
                // The gate starts at position 0; after the open command, once the speed reads 20%,
                // the position must be above 0.
                Assert.Equal(0, Posizione(Dispositivo.Attendi(host, "Position: ")));
                host.Run("tap btnApertura1");
                Assert.True(Posizione(Dispositivo.Attendi(host, "Speed: 20%")) > 0);
                host.Run("tap btnArresto");
                // After stop, two dumps taken two seconds apart must show the same position, so
                // the gate is no longer moving.
                var ferma = Posizione(host.Run("wait 2"));
                Assert.Equal(ferma, Posizione(host.Run("wait 2")));

                // Back on the general tab, the date picker is confirmed while editing; the
                // maintenance tab must then list one record whose expected date is today.
                host.Run("tap #0");
                host.Run("tap btnEdit");
                host.Run("tap pickDate");
                host.Run("dialog OK");
                host.Run("tap btnEdit");
                host.Run("back");
                host.Run("back");
                var manutenzione = host.Run("tap #2");
                Assert.Contains("ManutenzioneListView ListView (1 rows)", manutenzione);
                Assert.Contains("TxtDataPrevista TextView \"" + Funzioni.GetDataStringa(DateTime.Now) + "\"", manutenzione);
            }
        }

        [Fact]
        public void AReadOfAControlUnitThatNeverAnswersTheLimitsRequestEndsWithAConnectionError()
        {
            // The --no-limits option makes the simulated control unit leave the limits request
            // unanswered, so the read must end with the app's connection error message.
            using (var dispositivo = new Dispositivo("--board", "0:0610000C0A", "--no-limits"))
            using (var schermo = new Schermo())
            {
                var host = schermo.Host;
                dispositivo.ApriScheda(host, "centrale_btn");
                Assert.Contains("message \"Connection error\"", Dispositivo.Attendi(host, "message \"Connection error\""));
            }
        }
    }
}
