/*
 * Tests that drive the app's U-Prog pages through the host's text commands, with the Bluetooth
 * programmer reached over loopback TCP ports named in the ANDROID_BLUETOOTH variable. Dispositivo
 * runs the Device program with dotnet and collects everything it logs, so tests can check the
 * frames it received. UProgFinto sits between the app and that port: it forwards every frame, but
 * answers each 0C action with a scripted feedback code. With port 0 it answers nothing at all.
 * Settings and models are shared statics, so each test calls Abbina before Avvia to reset them and
 * point them at the port in use. The "Schermo" collection keeps these tests from running at the
 * same time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using AndroidHost;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Android.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Utility;
using Xunit;

namespace TELVIDEX.Tests
{
    /// <summary>
    /// The U-Prog over Bluetooth: the paired programmer is the device stand-in's U-Prog port (or, for the
    /// programmer's error and silence, a scripted one), the pages run as the host runs them.
    /// </summary>
    [Collection("Schermo")]
    public class UProgTests
    {
        /// <summary>
        /// Used both in the Bluetooth variable and in the saved settings, so the saved URI names
        /// the listed device.
        /// </summary>
        const string Mac = "00:11:22:33:44:55";

        /// <summary>
        /// Pairs the U-Prog at this port and starts from the state a successful activation leaves
        /// (behind it: the licence stand-in refuses every activation).
        /// </summary>
        static void Abbina(int porta)
        {
            // The paired list has one name|MAC|host:port entry per device, with entries joined by
            // ';' as in the discovery test.
            Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH", "U-Prog|" + Mac + "|127.0.0.1:" + porta);
            ProgramManager.IsActivated = true;
            ImpostazioniManager.Impostazioni.UProgURI = Mac;
            ImpostazioniManager.Impostazioni.UProgName = "U-Prog";
            ImpostazioniManager.Impostazioni.UProgConnettore = TipoConnettore.BlueTooth;
            // Clears the manager and the connected flag, so a previous test's connection in the
            // shared model does not carry over.
            ModelsManager.UProgModel.Manager = null;
            ModelsManager.UProgModel.IsConnesso = false;
        }

        /// <summary>The launcher, then a page, as the host starts them.</summary>
        static void Avvia(Host host, string pagina)
        {
            host.Start();
            // Waiting for the launcher's HomePage before starting the page keeps the page start
            // from racing the launcher.
            Attendi(host, "activity: HomePage");
            host.Run("start " + pagina);
        }

        /// <summary>What a user does; it must find what it acts on.</summary>
        static string Fai(Host host, string comando)
        {
            var schermo = host.Run(comando);
            // The host reports a command it could not carry out as text beginning with "! ", as
            // the disabled-entry test shows; this turns that text into a failure showing the
            // command and the screen.
            Assert.False(schermo.StartsWith("! "), comando + ": " + schermo);
            return schermo;
        }

        /// <summary>
        /// Polls: it reads the screen, then runs "wait 0.5" and reads the screen that returns,
        /// until the text appears or 30 seconds pass. It returns the last screen, so callers can
        /// check more on the same snapshot.
        /// </summary>
        static string Attendi(Host host, string atteso)
        {
            var schermo = host.Screen();
            for (var inizio = DateTime.Now; !schermo.Contains(atteso) && DateTime.Now - inizio < TimeSpan.FromSeconds(30);)
            {
                schermo = host.Run("wait 0.5");
            }
            Assert.True(schermo.Contains(atteso), "not shown: " + atteso + "\n" + schermo);
            return schermo;
        }

        [Fact]
        public void DiscoveryShowsThePairedUProgInGreenAndSavingKeepsIt()
        {
            using (var dispositivo = new Dispositivo())
            using (var schermo = new Schermo())
            {
                Abbina(dispositivo.PortaUProg);
                // With no saved URI, the saving check further on can only pass if discovery and
                // save set it.
                ImpostazioniManager.Impostazioni.UProgURI = null;
                // a paired device switched off comes first: a port where nothing listens
                var libera = new TcpListener(IPAddress.Loopback, 0);
                // Binding to port 0 gets a free port from the system; stopping at once leaves it
                // with no listener, so a connection to it is refused.
                libera.Start();
                var spento = "Spento|00:11:22:33:44:66|127.0.0.1:" + ((IPEndPoint)libera.LocalEndpoint).Port;
                libera.Stop();
                // The unreachable device is listed before the U-Prog, so discovery meets it first.
                Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH", spento + ";U-Prog|" + Mac + "|127.0.0.1:" + dispositivo.PortaUProg);
                var host = schermo.Host;
                Avvia(host, "ImpostazioniPage");
                Fai(host, "tap U-Prog");
                Fai(host, "tap btnDiscovery");
                // Only the reachable U-Prog is expected to show up, labelled and green.
                Attendi(host, "buttonImpRefresh TextView \"U-Prog\" background LightGreen");

                Fai(host, "tap buttonSavePref");
                Assert.Equal(Mac, ImpostazioniManager.Impostazioni.UProgURI);
                Assert.Equal("U-Prog", ImpostazioniManager.Impostazioni.UProgName);

                // With only the unreachable device left, a new discovery finds no programmer and
                // shows "..." on red.
                Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH", spento);
                Fai(host, "tap btnDiscovery");
                Attendi(host, "buttonImpRefresh TextView \"...\" background Red");
            }
        }

        [Fact]
        public void CloneWithCodeByRadioStepsThroughConfirmAndRepeat()
        {
            using (var dispositivo = new Dispositivo())
            using (var schermo = new Schermo())
            {
                Abbina(dispositivo.PortaUProg);
                var host = schermo.Host;
                Avvia(host, "UProgBottoniPage");
                Fai(host, "tap Options");
                // Picks the radio option before opening the clone page.
                Fai(host, "check replayblue");
                Fai(host, "tap layoutClonaTelecomandConCodice");
                Attendi(host, "confermaButton");
                // Each type command names a field by its current text and gives the new value; the
                // expected frame below carries code 12345678 and community 42.
                Fai(host, "type 00000000 12345678");
                Fai(host, "type 00 42");
                Fai(host, "tap confermaButton");

                // 65: the remote read, 23 + code sent; 28: the U-Prog waits for the three presses.
                Attendi(host, "labelmsg TextView \"" + ComandiUProg.Programmazione3Tasti + "\"");
                Attendi(host, "confermaButton");
                // 23 + code 12345678, community 42 around the remote's serial 12345, each byte rotated left.
                Assert.Contains("(0C00462468ACF042468AC9", dispositivo.Ricevuti);
                Fai(host, "tap confermaButton");
                Attendi(host, "labelmsg TextView \"" + ComandiUProg.ProgrammazioneOk + "\"");
                // Attendi returns the screen that showed ripetiButton, so the image is checked on
                // that same screen.
                Assert.Contains("imgUprog ImageView image uprog_ok", Attendi(host, "ripetiButton"));

                // Repeat starts the programming again from the wait for the three presses.
                Fai(host, "tap ripetiButton");
                Attendi(host, "labelmsg TextView \"" + ComandiUProg.Programmazione3Tasti + "\"");
            }
        }

        [Fact]
        public void APlainReadKeepsTheRemoteReadOnScreen()
        {
            using (var dispositivo = new Dispositivo())
            using (var schermo = new Schermo())
            {
                Abbina(dispositivo.PortaUProg);
                Avvia(schermo.Host, "UProgBottoniPage");
                var modello = ModelsManager.UProgModel;
                // Starts the read through the model on the current activity, so the test can watch
                // Messaggio directly.
                modello.Avvia(new UProgPage.Operazione(ProgramManager.ActivityCorrente, UProgPage.TipoOperazione.LeggiTelecomando));
                // Messaggio may be null before the first answer, hence the empty-string fallback;
                // polls every 100 ms for at most 30 seconds.
                for (var inizio = DateTime.Now; !(modello.Messaggio ?? "").Contains("12345") && DateTime.Now - inizio < TimeSpan.FromSeconds(30);)
                {
                    Thread.Sleep(100);
                }
                // past the pause after which the generic text for the code would replace it
                Thread.Sleep(2500);
                Assert.StartsWith(Testi.Telecomando + " : 12345", modello.Messaggio);
                Assert.Contains(Testi.Frequenza + " : ", modello.Messaggio);
            }
        }

        [Fact]
        public void ReceiverIsReadFromAndWrittenToTheUProg()
        {
            using (var dispositivo = new Dispositivo())
            using (var schermo = new Schermo())
            {
                Abbina(dispositivo.PortaUProg);
                // no board chosen: the programmer's read and write wait for one
                var nessuna = new SchedaViewModel();
                // A SchedaViewModel with no board can run neither command.
                Assert.False(nessuna.UProgLeggiCommand.CanExecute(null));
                Assert.False(nessuna.UProgScriviCommand.CanExecute(null));
                // What the background ping leaves when the programmer answers.
                ModelsManager.UProgModel.IsConnesso = true;
                var host = schermo.Host;
                Avvia(host, "SitiPage");
                Fai(host, "tap NuovoButton");
                var siti = Attendi(host, "textNome TextView \"---Owner\"");
                // Takes the screen text before the owner label, finds every "[n]" row marker in it
                // and keeps the last, which is the owner's row. For example, "[0] … [1] textNome
                // TextView \"---Owner\"" gives "1".
                var riga = Regex.Matches(siti.Substring(0, siti.IndexOf("\"---Owner\"")), @"\[(\d+)\]").Last().Groups[1].Value;
                Fai(host, "item SitiListView " + riga);
                Fai(host, "tap nuovoButton");
                Fai(host, "check Clonix 128");
                Fai(host, "dialog OK");
                // The first plant of the new site holds the board just chosen.
                Fai(host, "item ImpiantiListView 0");
                Fai(host, "tap ricevente_btn");

                Fai(host, "tap LeggiRiceventeButton");
                Fai(host, "dialog OK");
                // The read board's code appears in an EditText; the same screen must also show 05.
                var letto = Attendi(host, "EditText \"11223344\"");
                Assert.Contains("EditText \"05\"", letto);

                // What the page's edit and confirm leave in the receiver.
                ModelsManager.SitoModel.SchedaModel.ItemCorrente.Ricevente.CodiceRicevitore = "55667788";
                Fai(host, "tap ScriviRiceventeButton");
                Fai(host, "dialog OK");
                // The trailing newline makes this match only the exact label "Write", once the
                // write has finished.
                Attendi(host, "ScriviRiceventeButton Button \"Write\"\n");
                // The Device keeps the receiver's memory in its data folder, in a file named after
                // the second board given at start.
                var memoria = File.ReadAllBytes(Path.Combine(dispositivo.Cartella, "uprog-receiver-0610000F00.bin"));
                // Bytes 1 to 4 of that memory, as hex, hold the receiver code just written.
                Assert.Equal("55667788", Convert.ToHexString(memoria, 1, 4));
            }
        }

        [Fact]
        public void FeedbackCodesGiveTheirTextAndPicture()
        {
            var codici = new[]
            {
                Tuple.Create("0F", ComandiUProg.PremiTastoNascosto, "PremiNascosto"),
                Tuple.Create("28", ComandiUProg.Programmazione3Tasti, "TreTasti"),
                Tuple.Create("32", ComandiUProg.ProgrammazioneOk, "Ok"),
                Tuple.Create("64", ComandiUProg.NonTELVIDEX, "Warning"),
                Tuple.Create("68", ComandiUProg.ErroreTasto, "Errore"),
                Tuple.Create("6D", ComandiUProg.TelecomandoNonPosizionato, "Errore"),
            };
            foreach (var c in codici)
            {
                // Each code is padded with zeros to 32 hex digits, the length of a whole 16-byte
                // feedback.
                Assert.Equal(c.Item2, UProgManager.GetTesto(c.Item1.PadRight(32, '0'), true));
                Assert.Equal(c.Item3, UProgManager.GetImmagine(c.Item1.PadRight(32, '0')));
            }

            // 65: seed A1B2C3D4, serial 12345, key nibble 4 = button 2.
            var letto = UProgManager.GetTesto("65A1B2C3D4512345450000000000000", true);
            Assert.Contains(Testi.SerialNumber + ": 12345", letto);
            Assert.Contains(TraduzioniManager.Traduci(TipoTasto.Tasto2), letto);
            Assert.Equal("Info", UProgManager.GetImmagine("65A1B2C3D4512345450000000000000"));
        }

        [Fact]
        public void AnErrorCodeStopsTheOperationAndIdlesTheUProg()
        {
            // UProgFinto answers the first action with 0A, the second with 0F and every later one
            // with 68.
            using (var dispositivo = new Dispositivo())
            using (var uprog = new UProgFinto(dispositivo.PortaUProg, "0A", "0F", "68"))
            using (var schermo = new Schermo())
            {
                Abbina(uprog.Porta);
                var host = schermo.Host;
                Avvia(host, "UProgBottoniPage");
                Fai(host, "tap layoutricerca");
                // The 68 answer ends the operation with the button-error text and picture.
                var fine = Attendi(host, "labelmsg TextView \"" + ComandiUProg.ErroreTasto + "\"");
                Assert.Contains("imgUprog ImageView image uprog_errore", fine);
                Attendi(host, "ripetiButton Button");
                // Actions as the programmer received them, after undoing the rotation; 00 follows
                // the error.
                Assert.Equal(new[] { "0A", "FF", "FF", "00" }, uprog.Azioni);
            }
        }

        [Fact]
        public void AUProgThatDoesNotAnswerGivesAConnectionError()
        {
            // With port 0 every connection is accepted but never read or answered.
            using (var uprog = new UProgFinto(0))
            using (var schermo = new Schermo())
            {
                Abbina(uprog.Porta);
                var host = schermo.Host;
                Avvia(host, "UProgBottoniPage");
                Fai(host, "tap layoutleggi");
                Attendi(host, "labelmsg TextView \"" + Testi.ExceptionConnessione + " U-Prog\"");
                // No frame is ever read, so no action is recorded.
                Assert.Empty(uprog.Azioni);
            }
        }

        [Fact]
        public void BackCancelsTheFastReadAndIdlesTheUProg()
        {
            using (var dispositivo = new Dispositivo())
            using (var schermo = new Schermo())
            {
                Abbina(dispositivo.PortaUProg);
                var host = schermo.Host;
                Avvia(host, "UProgBottoniPage");
                Fai(host, "tap layoutleggi");
                // The fast read has shown the remote before back is pressed.
                Attendi(host, "labelmsg TextView \"" + Testi.Telecomando + " : 12345");

                Fai(host, "back");
                Attendi(host, "activity: UProgBottoniPage");
                // Snapshot after back; after two more seconds the list must be unchanged, ending
                // in 00.
                var azioni = dispositivo.Azioni;
                host.Run("wait 2");
                Assert.Equal(azioni, dispositivo.Azioni);
                Assert.Equal("00", azioni.Last());
            }
        }

        [Fact]
        public void ASiteTheCloudKeepsFromChangesLeavesTheMenuEntriesDisabled()
        {
            using (var schermo = new Schermo())
            {
                PagineTests.SitoCorrente();
                // A cloud username together with the current site set up by the shared helper
                // leaves the page's entries disabled.
                ImpostazioniManager.Impostazioni.CloudUsername = "installatore";
                try
                {
                    schermo.Host.Start(typeof(TELVIDEX.Android.Ubase.UI.UProgBottoniPage));
                    Assert.Contains("! layoutricerca is disabled", schermo.Host.Run("tap layoutricerca"));
                    Assert.Contains("! imgleggiprogrammatore is disabled", schermo.Host.Run("tap imgleggiprogrammatore"));
                }
                finally
                {
                    // Reset in finally so later tests in the collection do not run as the cloud
                    // user.
                    ImpostazioniManager.Impostazioni.CloudUsername = null;
                }
            }
        }

        /// <summary>
        /// Same trick as above: port 0 gets a free port from the system, and stopping releases it
        /// for the caller to use.
        /// </summary>
        static int PortaLibera()
        {
            var ascolto = new TcpListener(IPAddress.Loopback, 0);
            ascolto.Start();
            var porta = ((IPEndPoint)ascolto.LocalEndpoint).Port;
            ascolto.Stop();
            return porta;
        }

        /// <summary>
        /// The device stand-in (stubs/Device) with a receiver board, its U-Prog port answering as the
        /// programmer; what it received, as it logs it.
        /// </summary>
        sealed class Dispositivo : IDisposable
        {
            readonly Process processo;
            readonly StringBuilder ricevuti = new StringBuilder();

            public Dispositivo()
            {
                // The Device build is looked for five levels above the test output folder.
                var dll = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/Device/bin/Debug/net10.0/Device.dll"));
                Assert.True(File.Exists(dll), dll + " is built with the solution");
                // A fresh temporary folder per instance, deleted again on Dispose.
                Cartella = Path.Combine(Path.GetTempPath(), "telvidex-device-" + Guid.NewGuid());
                // The U-Prog port is chosen here; the main device port is another free port taken
                // when the arguments are built.
                PortaUProg = PortaLibera();
                // Set when the Device logs a line starting with "[port] U-Prog", meaning the
                // U-Prog port is ready; the constructor waits up to 20 seconds for it.
                var pronto = new ManualResetEventSlim();
                var avvio = new ProcessStartInfo("dotnet")
                {
                    RedirectStandardOutput = true,
                    UseShellExecute = false
                };
                foreach (var a in new[] { dll, "--port", PortaLibera().ToString(), "--passphrase", "simpass12", "--board", "0:0610000C0A",
                    "--board", "1:0610000F00", "--data", Cartella, "--uprog-port", PortaUProg.ToString() })
                {
                    avvio.ArgumentList.Add(a);
                }
                processo = new Process { StartInfo = avvio };
                processo.OutputDataReceived += (o, e) =>
                {
                    // Output arrives on another thread while tests read Ricevuti, so both take
                    // this lock.
                    lock (ricevuti)
                    {
                        // At the end of output e.Data is null; AppendLine then adds an empty line.
                        ricevuti.AppendLine(e.Data);
                    }
                    if (e.Data != null && e.Data.StartsWith("[" + PortaUProg + "] U-Prog"))
                    {
                        pronto.Set();
                    }
                };
                processo.Start();
                processo.BeginOutputReadLine();
                Assert.True(pronto.Wait(TimeSpan.FromSeconds(20)), "the device stand-in did not start");
            }

            public int PortaUProg { get; private set; }

            public string Cartella { get; private set; }

            public string Ricevuti
            {
                get
                {
                    lock (ricevuti)
                    {
                        return ricevuti.ToString();
                    }
                }
            }

            /// <summary>The U-Prog actions received (0C frames), in order.</summary>
            public IList<string> Azioni
            {
                get
                {
                    // Log lines "[port] <- (0C…" are frames received on the U-Prog port; each is
                    // passed to Azione from its opening bracket.
                    return Ricevuti.Split('\n').Where(r => r.StartsWith("[" + PortaUProg + "] <- (0C")).Select(r => Azione(r.Substring(r.IndexOf('(')))).ToList();
                }
            }

            public void Dispose()
            {
                // Kills the whole process tree and waits for it, so the data folder is no longer
                // in use when it is deleted.
                processo.Kill(true);
                processo.WaitForExit();
                Directory.Delete(Cartella, true);
            }
        }

        /// <summary>The action of a 0C frame: its first data byte, crypted by the app with a left rotation.</summary>
        static string Azione(string frame)
        {
            // In "(0C00xx…", characters 5 and 6 are the first data byte; rotating right undoes the
            // app's left rotation.
            return Funzioni.RotateRight(Convert.ToByte(frame.Substring(5, 2), 16)).ToString("X2");
        }

        /// <summary>
        /// A programmer in front of the device stand-in's U-Prog port: it passes every frame on to it, but
        /// answers each action (0C frame, plain, as over Bluetooth) with the next of its feedback codes, the
        /// last one again once they run out. Without the stand-in it never answers.
        /// </summary>
        sealed class UProgFinto : IDisposable
        {
            readonly TcpListener ascolto = new TcpListener(IPAddress.Loopback, 0);
            readonly int portaDispositivo;
            /// <summary>
            /// Feedback codes in the order they are used; the last one is never removed.
            /// </summary>
            readonly Queue<string> codici;
            readonly List<string> azioni = new List<string>();
            /// <summary>
            /// Kept so Dispose can close every connection, which ends the threads reading them.
            /// </summary>
            readonly List<TcpClient> clienti = new List<TcpClient>();

            public UProgFinto(int portaDispositivo, params string[] codici)
            {
                this.portaDispositivo = portaDispositivo;
                this.codici = new Queue<string>(codici);
                ascolto.Start();
                Porta = ((IPEndPoint)ascolto.LocalEndpoint).Port;
                // Background threads do not keep the test process alive.
                new Thread(Ascolta) { IsBackground = true }.Start();
            }

            public int Porta { get; private set; }

            public IList<string> Azioni
            {
                get
                {
                    lock (azioni)
                    {
                        return azioni.ToList();
                    }
                }
            }

            void Ascolta()
            {
                try
                {
                    while (true)
                    {
                        // Throws SocketException once Dispose stops the listener, which ends this
                        // loop through the catch below.
                        var cliente = ascolto.AcceptTcpClient();
                        lock (clienti)
                        {
                            clienti.Add(cliente);
                        }
                        // Each app connection is served on its own thread.
                        new Thread(() => Rispondi(cliente.GetStream())) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                }
            }

            void Rispondi(NetworkStream stream)
            {
                // Without a Device port, returns at once and leaves the connection open but
                // silent.
                if (portaDispositivo == 0)
                {
                    return;
                }
                try
                {
                    // One Device connection for each app connection, for the frames that are
                    // passed on.
                    using (var dispositivo = new TcpClient("127.0.0.1", portaDispositivo))
                    {
                        string frame;
                        while ((frame = Frame(stream)) != null)
                        {
                            string risposta;
                            if (frame.StartsWith("(0C"))
                            {
                                lock (azioni)
                                {
                                    azioni.Add(Azione(frame));
                                }
                                // With codes 0A, 0F, 68: the first action gets 0A, the second 0F,
                                // then every later one 68, because the last code is only peeked.
                                var codice = codici.Count > 1 ? codici.Dequeue() : codici.Peek();
                                // The app un-crypts the feedback by rotating each byte left.
                                var valore = string.Concat(Convert.FromHexString(codice.PadRight(32, '0')).Select(x => Funzioni.RotateRight(x).ToString("X2")));
                                // The answer is 4C00, the value, and the checksum of both, inside
                                // brackets.
                                risposta = "(4C00" + valore + Funzioni.CheckSum("4C00" + valore) + ")";
                            }
                            else
                            {
                                dispositivo.GetStream().Write(Encoding.ASCII.GetBytes(frame));
                                // Null if the Device closes its side; then nothing is written
                                // back.
                                risposta = Frame(dispositivo.GetStream());
                            }
                            if (risposta != null)
                            {
                                stream.Write(Encoding.ASCII.GetBytes(risposta));
                            }
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
                {
                }
            }

            /// <summary>The next frame, up to its closing bracket; null at the end of the stream.</summary>
            static string Frame(Stream stream)
            {
                // Reads one byte at a time, each taken as an ASCII character; an unfinished frame
                // at the end of the stream is dropped.
                var frame = new StringBuilder();
                int b;
                while ((b = stream.ReadByte()) != -1)
                {
                    frame.Append((char)b);
                    if (b == ')')
                    {
                        return frame.ToString();
                    }
                }
                return null;
            }

            public void Dispose()
            {
                // Stopping the listener ends the accept loop first; closing the clients then ends
                // each Rispondi loop.
                ascolto.Stop();
                lock (clienti)
                {
                    clienti.ForEach(c => c.Close());
                }
            }
        }
    }
}
