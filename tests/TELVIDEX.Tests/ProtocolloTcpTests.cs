/*
 * Tests the TCP connector against Dispositivo servers on local ports: discovery and the greeting,
 * login, EEPROM reads and writes, and diagnostics frames. Connettore gives a TcpConnector whose
 * discovery range holds one loopback address on the device's port, with the given passphrase.
 * Impianto gives an installation on that same port, with the passphrase passed through
 * Encryption.Encrypt into PwsUri. Each test owns its devices in using blocks, so they are disposed
 * when it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TELVIDEX.Android.TCP;
using TELVIDEX.Ubase.Connector.TCP;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;
using TELVIDEX.Ubase.Utility;
using Xunit;

namespace TELVIDEX.Tests
{
    /// <summary>
    /// The rules the TCP jobs rest on, against the device stand-in through the app's own
    /// connector. In the Schermo collection, so that they do not run beside the pages' runs.
    /// </summary>
    [Collection("Schermo")]
    public class ProtocolloTcpTests
    {
        /// <summary>
        /// Discovery scans only this single range entry, so a result can come only from this
        /// device.
        /// </summary>
        static TcpConnector Connettore(Dispositivo dispositivo, string passphrase)
        {
            var connettore = new TcpConnector();
            connettore.Impostazioni.RangeItems = new List<IpItem> { new IpItem { Ip = "127.0.0.1:" + dispositivo.Porta, pp = passphrase } };
            return connettore;
        }

        /// <summary>
        /// The passphrase is stored encrypted, as PwsUri, and the TCP channel is chosen explicitly.
        /// </summary>
        static Impianto Impianto(Dispositivo dispositivo, string passphrase)
        {
            return new Impianto { Uri = "127.0.0.1", Porta = dispositivo.Porta.ToString(), PwsUri = Encryption.Encrypt(passphrase), TipoConnettore = TipoConnettore.TCP };
        }

        [Fact]
        public void TheGreetingNamesTheInstallationAndItsTypeAndAnotherPassphraseIsRefused()
        {
            const string passphrase = "simpass12345678A";
            // The device is started with an installation name, one board and its own passphrase.
            using (var dispositivo = new Dispositivo("--name", "BebaTCP-Lab", "--board", "0:0610000C0A", "--passphrase", passphrase))
            {
                // Single requires discovery to find exactly one installation at that address.
                var trovato = Connettore(dispositivo, passphrase).DiscoveryImpianti().Single();
                Assert.Equal("BebaTCP-Lab", trovato.Nome);
                Assert.Equal(TipoImpianto.BebaTCP, trovato.Tipo);
                // frames go through the larger buffers of that type
                Assert.Equal(1234567890, new TcpConnector().GetImpiantoID(trovato));

                // A wrong passphrase makes discovery return nothing rather than throw.
                Assert.Empty(Connettore(dispositivo, "wrongpass1").DiscoveryImpianti());
                // the same AES key (the first 15 chars), another passphrase in the greeting
                var errore = Assert.Throws<InvalidOperationException>(() => new TcpBaseClient().Connect(Impianto(dispositivo, "simpass12345678B")));
                // The refusal surfaces as an InvalidOperationException from Connect, with this
                // message.
                Assert.Equal("Invalid logon", errore.Message);
            }
        }

        [Fact]
        public void DiscoveryGoesPastAnAddressWithoutPassphraseAndLeavesAnOpenSessionOfAnotherTypeAsItWas()
        {
            const string passphrase = "simpass12345678A";
            using (var tcp = new Dispositivo("--name", "BebaTCP-Lab", "--board", "0:0610000C0A", "--passphrase", passphrase))
            using (var wifi = new Dispositivo("--board", "0:0610000C0A"))
            {
                var connettore = Connettore(wifi, Dispositivo.Passphrase);
                // The passphrase-less entry for the TCP device goes first, so discovery meets it
                // before the other device's address. Only the device at the second address,
                // identified by its port, may be returned.
                connettore.Impostazioni.RangeItems.Insert(0, new IpItem { Ip = "127.0.0.1:" + tcp.Porta, pp = "" });
                Assert.Equal(wifi.Porta.ToString(), connettore.DiscoveryImpianti().Single().Porta);

                // a BebaWiFi greeting read by the discovery leaves the BebaTCP session's frames as they were
                var impianto = Impianto(tcp, passphrase);
                // The ID is read once before the discovery that includes the other device, and
                // once after it, and must stay the same.
                Assert.Equal(1234567890, connettore.GetImpiantoID(impianto));
                // With the extra entry gone, discovery finds only the second device again.
                connettore.Impostazioni.RangeItems.RemoveAt(0);
                Assert.Single(connettore.DiscoveryImpianti());
                Assert.Equal(1234567890, connettore.GetImpiantoID(impianto));
            }
        }

        [Fact]
        public void AWrongPasswordIsRefusedAndTheNextLoginWithTheRightOneGetsIn()
        {
            using (var dispositivo = new Dispositivo("--board", "0:0610000C0A"))
            {
                var connettore = new TcpConnector();
                var impianto = Impianto(dispositivo, Dispositivo.Passphrase);
                // A wrong password is tried first on the same connector, so the later success
                // shows that a failed login does not block the next one.
                impianto.Password = "9999";
                Assert.Equal(TipoRispostaLogin.Fallito, connettore.Login(impianto));

                impianto.Password = Dispositivo.Password;
                Assert.Equal(TipoRispostaLogin.Success, connettore.Login(impianto));
                // After success the installation carries a password index of exactly two uppercase
                // hex digits.
                Assert.Matches("^[0-9A-F]{2}$", impianto.PasswordIndice);
                Assert.Equal("U-Link v0.0", connettore.GetImpiantoConnettore(impianto).Descrizione);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EepromIsReadInChunksAsLongAsTheRepliesAndWrittenInTheChangedBlocksOfEight(bool esatte)
        {
            // The theory runs once with a device that replies with exactly the bytes asked, and
            // once with one that may return more.
            using (var dispositivo = esatte ? new Dispositivo("--board", "0:0610000C0A", "--exact-reads") : new Dispositivo("--board", "0:0610000C0A"))
            {
                var connettore = new TcpConnector();
                var scheda = connettore.GetInfoScheda(Impianto(dispositivo, Dispositivo.Passphrase), 0);
                var immagine = Convert.ToHexString(dispositivo.Eeprom(0));

                // Range 800–870 is 70 bytes, so at least 140 hex chars. The reply may be longer
                // and must match the device image from char 1600 (800 × 2) for its whole length.
                var letto = connettore.LeggiEeprom(scheda, new EEpromRange(800, 870));
                Assert.True(letto.Length >= 70 * 2);
                Assert.Equal(immagine.Substring(800 * 2, letto.Length), letto);

                // the app's copy holds 55 at 810, the device not: that block is not sent
                scheda.EepromBefore = immagine.Remove(810 * 2, 2).Insert(810 * 2, "55");
                // The new image differs from EepromBefore only at 805 (0x41) and 820 (0x42). In
                // blocks of eight these fall in 800–807 and 816–823, while the block holding 810
                // (808–815) has no change.
                var nuova = scheda.EepromBefore.Remove(805 * 2, 2).Insert(805 * 2, "41").Remove(820 * 2, 2).Insert(820 * 2, "42");
                connettore.ScriviEeprom(scheda, nuova, new EEpromRange(800, 832));
                var scritta = dispositivo.Eeprom(0);
                // 805 and 820 carry the new values; 810 keeps the device's own byte, since its
                // unchanged block was not written.
                Assert.Equal(new byte[] { 0x41, Convert.FromHexString(immagine)[810], 0x42 }, new[] { scritta[805], scritta[810], scritta[820] });
                // Reading 800–832 back must give the device's 32 bytes, so 64 hex chars.
                Assert.Equal(Convert.ToHexString(scritta, 800, 32), connettore.LeggiEeprom(scheda, new EEpromRange(800, 832)).Substring(0, 32 * 2));
            }
        }

        [Fact]
        public void DiagnosticsComeFromAFortyCharFrameWithTheInputTableThatByteElevenChooses()
        {
            Scheda scheda;
            using (var dispositivo = new Dispositivo("--board", "0:0610000C0A"))
            {
                var connettore = new TcpConnector();
                scheda = connettore.GetInfoScheda(Impianto(dispositivo, Dispositivo.Passphrase), 0);
                // After Open, the one-second sleep lets the motor move, so the position read is
                // between the ends.
                connettore.Esegui(scheda, Comando.Open);
                Thread.Sleep(1000);

                var diagnostica = connettore.GetDiagnostica(scheda);
                Assert.InRange(diagnostica.Motore1.Posizione, 1, 99);
                Assert.Equal(new[] { 20, 35, 60 }, new[] { diagnostica.Motore1.Velocita, diagnostica.Motore1.Corrente, diagnostica.Motore1.Soglia });
                Assert.True(diagnostica.Uscite.Single(x => x.Nome == "Lock").Attivo);
                Assert.False(diagnostica.Ingressi.Single(x => x.Nome == "SwC1").Attivo);
                // The frame read from the device yields 20 inputs.
                Assert.Equal(20, diagnostica.Ingressi.Count);
                // no board 5: the error frame is not 40 chars long
                Assert.Null(connettore.GetDiagnostica(new Scheda(scheda.Impianto) { ID = 5, Centrale = new Centrale() }));
            }

            // The parser is also called directly on a 32-char frame, with no device running; the
            // board is kept from the block above.
            var seconda = new EEpromParser(TipoProtocollo.TELVIDEX).GetDiagnostica(scheda, "00000000000000000100000100000000");
            // This frame selects another input table, of 23 inputs, in which IC1 is the first
            // active one.
            Assert.Equal(23, seconda.Ingressi.Count);
            Assert.Equal("IC1", seconda.Ingressi.First(x => x.Attivo).Nome);
        }
    }
}
