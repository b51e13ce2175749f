/*
 * Tests the control unit path: over TCP, the board opens only after the device login, and a wrong
 * password keeps LoginPage. When the stored copy is newer than the last read, SyncPage lists the
 * changed board before the read. A second test shows that with no connector for the channel, or no
 * address, login reports NonConnesso and writes return false.
 */
using System;
using System.Linq;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using Xunit;

namespace TELVIDEX.Tests
{
    [Collection("Schermo")]
    public class SchedaTcpTests
    {
        [Fact]
        public void ABoardOpensAfterTheDeviceLoginAndThroughTheSyncPageWhenTheStoredCopyIsNewer()
        {
            using (var dispositivo = new Dispositivo())
            using (var schermo = new Schermo())
            {
                var host = schermo.Host;
                // ApriImpianto opens the device's installation page, from which the control unit
                // button is tapped.
                dispositivo.ApriImpianto(host);

                // With no login yet, the control unit button leads to LoginPage.
                Assert.Contains("activity: LoginPage", host.Run("tap centrale_btn"));
                host.Run("type editPass 9999");
                host.Run("tap loginButton");
                // The wrong password stays on LoginPage with the error shown.
                Assert.Contains("activity: LoginPage", Dispositivo.Attendi(host, "Wrong username or password"));
                host.Run("type editPass " + Dispositivo.Password);
                host.Run("tap loginButton");
                Assert.Contains("EditText \"cancello 0\"", Dispositivo.Attendi(host, "activity: CentralePage"));

                host.Run("tap btnEdit");
                host.Run("type txtDescrizione cancello nord");
                host.Run("tap btnEdit");
                Assert.Contains("activity: ImpiantoCorrentePage", host.Run("back"));
                // the board was read a minute before this change
                var scheda = ModelsManager.SitoModel.ImpiantoModel.ItemCorrente.Schede.First(x => x.ID == 0);
                // Setting the read time a minute before the last change is what makes the stored
                // copy count as newer.
                scheda.SysUltimaLettura = scheda.SysUltimaModifica.AddMinutes(-1);

                var sync = host.Run("tap centrale_btn");
                Assert.Contains("activity: SyncPage", sync);
                // The sync page lists board 0 as changed, formatted in three digits.
                Assert.Contains("Changed boards: [000]", sync);
                // Tapping read on the sync page goes on to CentralePage.
                Assert.Contains("activity: CentralePage", host.Run("tap leggiButton"));
            }
        }

        [Fact]
        public void WithoutAConnectorTheLoginFailsAndNoParameterIsWritten()
        {
            // a channel type that the app has no connector for
            var wifi = new Impianto { Uri = "127.0.0.1", TipoConnettore = TipoConnettore.WiFi };
            // With no connector for the channel, login reports NonConnesso.
            Assert.Equal(TipoRispostaLogin.NonConnesso, ImpiantoManager.Login(wifi));

            // no address: the EEPROM read gives nothing
            var scheda = new Scheda(new Impianto()) { IsAccesa = true };
            // The board is on but its installation has no address, so the single-parameter write
            // and the range write both return false.
            Assert.False(SchedaManager.Scrivi(scheda, new ParametroLogica { Locazione = 16, Valore = "5", Max = 255 }));
            Assert.False(SchedaManager.ScriviRange(scheda, new EEpromRange(16, 17), 5));
        }
    }
}
