/*
 * Drives the receiver page against a Dispositivo over TCP. It reads board 1's receiver, changes
 * the outputs of its first remote, writes it and checks the device's EEPROM bytes, reads it back,
 * then writes the whole board through SchedaManager. Reads and writes run in the background, so
 * each step waits with Dispositivo.Attendi for the Read button's label to show "Read" again before
 * going on.
 */
using System.Linq;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Manager;
using Xunit;

namespace TELVIDEX.Tests
{
    [Collection("Schermo")]
    public class RiceventeTcpTests
    {
        [Fact]
        public void ReceiverOnTheDeviceIsReadItsRemoteEditedWrittenAndReadBack()
        {
            using (var dispositivo = new Dispositivo())
            using (var schermo = new Schermo())
            {
                var host = schermo.Host;
                // ApriScheda opens the installation on the device and taps the receiver button of
                // board 1.
                dispositivo.ApriScheda(host, "ricevente_btn 1");
                Assert.Contains("EditText \"11223345\"", Dispositivo.Attendi(host, "activity: RiceventePage"));
                Dispositivo.Attendi(host, "LeggiRiceventeButton Button \"Read\"\n");
                Assert.Contains("SerialNumber TextView \"12345\"", host.Run("tap #2"));

                host.Run("item RiceventeTelecomandiListView 0");
                host.Run("tap editButton");
                // Option 3 goes to output 1 and option 1 to output 3; the readback below shows
                // them as Button 3 and Button 1.
                host.Run("select txtUscita1 3");
                host.Run("select txtUscita3 1");
                host.Run("tap editButton");
                host.Run("back");
                // The write starts only after the edit is closed and the remote page is left.
                host.Run("tap ScriviRiceventeButton");
                Dispositivo.Attendi(host, "LeggiRiceventeButton Button \"Read\"\n");
                // remote #1's key nibbles for outputs 1-4: Button 3, 2, 1, 4
                Assert.Equal(new byte[] { 0x84, 0x21 }, new[] { dispositivo.Eeprom(1)[22], dispositivo.Eeprom(1)[23] });

                // A fresh read from the device must show the edited outputs, not only the page's
                // own copy.
                host.Run("tap LeggiRiceventeButton");
                var letta = Dispositivo.Attendi(host, "LeggiRiceventeButton Button \"Read\"\n");
                Assert.Contains("Uscita1 TextView \"Button 3\"", letta);
                Assert.Contains("Uscita3 TextView \"Button 1\"", letta);

                // a full write of this receiver-only board, as a site's save writes each changed board
                Assert.True(SchedaManager.Scrivi(ModelsManager.SitoModel.ImpiantoModel.ItemCorrente.Schede.First(x => x.ID == 1)));
            }
        }
    }
}
