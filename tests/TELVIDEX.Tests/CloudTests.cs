/*
 * Runs the cloud service as a separate process and checks the app's cloud features against it.
 * These features are login and logout, sync of sites between two storages, extract, archive and
 * cancel, import, activation, header fields, the round trip of a site, and a refused licence.
 * Nuvola starts the process on a port picked once per run and publishes the service address from a
 * module initializer. It resets the app's cloud state both when it starts and in Dispose. Ricorda
 * logs in and points storage at the user's sites, Dimentica undoes that, and Carica uploads as
 * another device of the user would.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Ubase.Cloud.Client;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Managers;
using Xunit;

namespace TELVIDEX.Tests
{
    /// <summary>
    /// The cloud stand-in (stubs/Cloud) as a process of its own, on a data folder of its own, with one
    /// user. The app's client is made once per process, so every stand-in of this test run listens on
    /// the same port, a free one of 21400-21499, which TELVIDEX_CLOUD_URL names before any test runs.
    /// Dispose stops it and takes the app back out of the cloud (credentials, session, site list).
    /// </summary>
    public sealed class Nuvola : IDisposable
    {
        /// <summary>
        /// The service is started with this single user; the tests log in with these, and any other
        /// password must be refused.
        /// </summary>
        public const string Utente = "installatore", Password = "cloudpass";

        /// <summary>
        /// Fixed when the type is first used and read by the module initializer, so every Nuvola of
        /// the run listens on the same port.
        /// </summary>
        static readonly int porta = PortaLibera();
        readonly Process processo;

        /// <summary>
        /// Runs when the test assembly loads, before any test, so the app's client sees this
        /// address when it is made.
        /// </summary>
        [ModuleInitializer]
        internal static void Indirizzo()
        {
            Environment.SetEnvironmentVariable("TELVIDEX_CLOUD_URL", "http://127.0.0.1:" + porta + "/CloudService.svc");
        }

        public Nuvola()
        {
            // A new folder per instance keeps each test's uploads apart; Dispose deletes it.
            Cartella = Path.Combine(Path.GetTempPath(), "telvidex-cloud-" + Guid.NewGuid());
            // DOTNET_HOST_PATH, when set, names the dotnet executable that runs the service DLL;
            // otherwise plain "dotnet" is started.
            var avvio = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            // ArgumentList passes each item as one argument, so the folder path needs no quoting.
            foreach (var a in new[] { Dll(), "--user", Utente + ":" + Password, "--urls", "http://127.0.0.1:" + porta, "--data", Cartella })
            {
                avvio.ArgumentList.Add(a);
            }
            processo = Process.Start(avvio);
            // Reads lines until one containing "Now listening", which an ASP.NET Core host prints
            // once it accepts requests; output ending first means the process is gone, and the
            // task returns false.
            var pronto = Task.Run(() =>
            {
                string riga;
                while ((riga = processo.StandardOutput.ReadLine()) != null && !riga.Contains("Now listening"))
                {
                }
                return riga != null;
            });
            // Startup fails on 30 seconds without that line or on ended output; Dispose then kills
            // the process, resets the app and removes the folder before the exception.
            if (!pronto.Wait(TimeSpan.FromSeconds(30)) || !pronto.Result)
            {
                Dispose();
                throw new InvalidOperationException("the cloud stand-in did not start on port " + porta);
            }
            // The rest of the output is read in the background and not awaited, so the process
            // never blocks on a full pipe.
            processo.StandardOutput.ReadToEndAsync();
            // Each test starts out of the cloud, whatever an earlier test left.
            Dimentica();
        }

        /// <summary>The stand-in's data folder: one folder per user, one file per site.</summary>
        public string Cartella { get; private set; }

        /// <summary>What a cloud login with the credentials kept leaves (ImpostazioniPage.ImpostaCredenziali): session, settings, the user's site folder, no site loaded yet.</summary>
        public void Ricorda()
        {
            // The token is cleared so that no session from an earlier test carries over into this
            // login.
            WsCloud.Token = null;
            var token = WsCloud.Login(Utente, Password);
            var impostazioni = ImpostazioniManager.Impostazioni;
            impostazioni.CloudUsername = Utente;
            impostazioni.CloudPassword = Password;
            impostazioni.CloudChiave = token.Chiave;
            // The storage folder of sites is set to the session key and reloaded; the model list
            // is emptied so no site is loaded yet.
            StorageManager.DirectorySiti = token.Chiave;
            StorageManager.Refresh();
            ModelsManager.SitoModel.Items = new List<Sito>();
        }

        /// <summary>Out of the cloud, as after a logout: no session, no credentials, the sites of the base folder.</summary>
        public void Dimentica()
        {
            WsCloud.Token = null;
            var impostazioni = ImpostazioniManager.Impostazioni;
            // The chained assignment clears username, password and key together.
            impostazioni.CloudUsername = impostazioni.CloudPassword = impostazioni.CloudChiave = null;
            StorageManager.DirectorySiti = "";
            StorageManager.Refresh();
            ModelsManager.SitoModel.Items = new List<Sito>();
        }

        /// <summary>A site uploaded by another device of the user, with the app's own client.</summary>
        public void Carica(Sito sito)
        {
            // A login is made only when no session exists, so a session that the test already
            // holds is reused.
            ImpostazioniManager.Impostazioni.CloudUsername = Utente;
            if (WsCloud.Token == null)
            {
                WsCloud.Login(Utente, Password);
            }
            // A refused upload fails the test at once instead of surfacing later as a missing
            // site.
            Assert.Equal(TELVIDEX.Android.Cloud.Client.CloudServiceReference.TipoErroreCloud.Ok, WsCloud.Salva(sito).Tipo);
        }

        public void Dispose()
        {
            if (!processo.HasExited)
            {
                // Kill(true) also ends child processes; WaitForExit makes sure the process is gone
                // before its folder is deleted.
                processo.Kill(true);
                processo.WaitForExit();
            }
            Dimentica();
            if (Directory.Exists(Cartella))
            {
                Directory.Delete(Cartella, true);
            }
        }

        /// <summary>stubs/Cloud's Cloud.dll, built with this test project in the same configuration.</summary>
        static string Dll()
        {
            // TrimEnd drops a trailing separator, so Name is the last folder and not empty; that
            // folder name and its parent's are reused under the service's bin folder, so both
            // builds must share the same configuration and layout.
            var uscita = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var radice = uscita;
            // Walks up until a folder holds the solution file; with none above, Parent becomes
            // null and the loop ends in an exception.
            while (!File.Exists(Path.Combine(radice.FullName, "TELVIDEX.sln")))
            {
                radice = radice.Parent;
            }
            return Path.Combine(radice.FullName, "stubs", "Cloud", "bin", uscita.Parent.Name, uscita.Name, "Cloud.dll");
        }

        /// <summary>From a random place in the range, so that test runs side by side seldom pick the same one.</summary>
        static int PortaLibera()
        {
            // For example, a start of 37 tries 21437 up to 21499, then wraps to 21400 up to 21436,
            // so each of the 100 ports is tried once.
            int inizio = new Random().Next(100);
            for (int i = 0; i < 100; i++)
            {
                int p = 21400 + (inizio + i) % 100;
                // A port counts as free when a loopback listener can bind to it and be stopped
                // again.
                var prova = new TcpListener(IPAddress.Loopback, p);
                try
                {
                    prova.Start();
                    prova.Stop();
                    return p;
                }
                catch (SocketException)
                {
                }
            }
            // Reached only when every port of the range refused to bind.
            throw new InvalidOperationException("no free port in 21400-21499");
        }
    }

    /// <summary>
    /// Shares the Schermo collection because these tests change app-wide state (settings, token,
    /// storage folder, site model) and must not run in parallel with the other screen tests.
    /// </summary>
    [Collection("Schermo")]
    public class CloudTests
    {
        public CloudTests()
        {
            // English texts, so the asserted messages match.
            TraduzioniManager.Imposta("en");
        }

        static Sito Sito(long id, string proprietario, CloudStatoSync stato)
        {
            // A site with a given ID, owner and sync state, created now.
            return new Sito { ID = id, Proprietario = proprietario, Indirizzo = "Via Roma 1", Citta = "Forlì", DataCreazione = DateTime.Now, CloudStato = stato };
        }

        static SitoHeader Intestazione(long id)
        {
            // Single throws unless exactly one header carries this ID as text, so each test uses
            // an ID of its own.
            return WsCloud.GetHeaders().Single(h => h.Sito == id.ToString());
        }

        [Fact]
        public void LoginLoadsTheUserSitesBadCredentialsShowTheErrorLogoutClears()
        {
            using (var nuvola = new Nuvola())
            using (var schermo = new Schermo())
            {
                // Uploaded as from another device; the app is then taken out of the cloud so the
                // login page starts logged out.
                nuvola.Carica(Sito(101, "Rossi", CloudStatoSync.locking));
                nuvola.Dimentica();

                schermo.Host.Start(typeof(CloudLoginPage));
                schermo.Host.Run("type usernameTextBox " + Nuvola.Utente);
                schermo.Host.Run("type passwordTextBox sbagliata");
                // A wrong password is shown on the welcome label and does not log in.
                Assert.Contains("titolbenvenutoCloud TextView \"Wrong username or password\"", schermo.Host.Run("tap logInButton"));

                schermo.Host.Run("type passwordTextBox " + Nuvola.Password);
                Assert.Contains("\"Welcome installatore\"", schermo.Host.Run("tap logInButton"));
                // Back from the welcome screen leads to the site list, which now holds the
                // uploaded site.
                var siti = schermo.Host.Run("back");
                Assert.Contains("activity: SitiPage", siti);
                Assert.Contains("textNome TextView \"Rossi\"", siti);

                schermo.Host.Run("start CloudLoginPage");
                // Logout brings back the login button and clears the cloud flag, the token and the
                // loaded sites.
                Assert.Contains("logInButton Button", schermo.Host.Run("tap logOutButton"));
                Assert.False(ImpostazioniManager.Impostazioni.Cloud);
                Assert.Null(WsCloud.Token);
                Assert.Empty(ModelsManager.SitoModel.Items);
            }
        }

        [Fact]
        public void SyncBringsASiteToASecondStorageReplacesItWhenNewerKeepsItWhenRefusedRemovesItWhenDeleted()
        {
            using (var nuvola = new Nuvola())
            {
                // The first screen creates a site while logged in; once that screen is disposed,
                // the second logs in again and must list the site with the default owner text.
                long id;
                using (var primo = new Schermo())
                {
                    nuvola.Ricorda();
                    primo.Host.Start(typeof(SitiPage));
                    primo.Host.Run("tap NuovoButton");
                    Assert.Contains("Sites: 1", primo.Host.Run("wait 2"));
                    id = ModelsManager.SitoModel.Items[0].ID;
                }

                using (var secondo = new Schermo())
                {
                    nuvola.Ricorda();
                    secondo.Host.Start(typeof(SitiPage));
                    Assert.Contains("textNome TextView \"---Owner\"", secondo.Host.Run("wait 2"));

                    // Uploading the site again with another owner makes the cloud copy the one
                    // that the next sync brings in.
                    var nuovo = WsCloud.GetSito(id);
                    nuovo.Proprietario = "Bianchi";
                    nuvola.Carica(nuovo);
                    secondo.Host.Run("tap CloudSyncID");
                    Assert.Contains("textNome TextView \"Bianchi\"", secondo.Host.Run("wait 2"));

                    // A session that the cloud no longer takes: the list of sites is refused.
                    var chiave = WsCloud.Token.Chiave;
                    // With a key the service does not accept, the site list is refused and the
                    // local site must stay unchanged; the real key is put back afterwards.
                    WsCloud.Token.Chiave = "scaduta";
                    secondo.Host.Run("tap CloudSyncID");
                    Assert.Contains("textNome TextView \"Bianchi\"", secondo.Host.Run("wait 2"));
                    WsCloud.Token.Chiave = chiave;

                    // Deleting the site's file in the user's folder removes it from the cloud, so
                    // the next sync must remove it locally.
                    File.Delete(Path.Combine(nuvola.Cartella, Nuvola.Utente, id + ".xml"));
                    secondo.Host.Run("tap CloudSyncID");
                    Assert.Contains("Sites: 0", secondo.Host.Run("wait 2"));
                }
            }
        }

        [Fact]
        public void ExtractArchiveAndCancelMoveTheLockAndTheButtons()
        {
            using (var nuvola = new Nuvola())
            using (var schermo = new Schermo())
            {
                nuvola.Carica(Sito(303, "Verdi", CloudStatoSync.locking));
                nuvola.Ricorda();
                schermo.Host.Start(typeof(SitiPage));
                schermo.Host.Run("wait 1");

                // pannello holds the first list item to show its action panel; tocca taps a button
                // and waits for the cloud call to finish.
                Func<string> pannello = () => schermo.Host.Run("hold SitiListView 0");
                Action<string> tocca = (bottone) =>
                {
                    schermo.Host.Run("tap " + bottone);
                    schermo.Host.Run("wait 1.5");
                };

                // Before extraction the panel has no archive button.
                Assert.DoesNotContain("CloudArchivia", pannello());
                tocca("CloudEstrai");
                // Extracting names this user as lock holder in the cloud and marks the stored copy
                // as extracted, after which archive and cancel are offered and extract is not.
                Assert.Equal(Nuvola.Utente, Intestazione(303).Utente);
                StorageManager.Refresh();
                Assert.Equal(CloudStatoSync.Estratto, StorageManager.Siti.Single().CloudStato);
                var estratto = pannello();
                Assert.Contains("CloudArchivia", estratto);
                Assert.Contains("CloudAnnulla", estratto);
                Assert.DoesNotContain("CloudEstrai", estratto);

                tocca("CloudArchivia");
                // Archiving clears the holder and removes the archive button.
                Assert.Equal("", Intestazione(303).Utente);
                Assert.DoesNotContain("CloudArchivia", pannello());

                // After a second extraction, a local owner change is saved; cancel must clear the
                // holder, restore the cloud copy with its original owner, and offer extract again
                // without cancel.
                tocca("CloudEstrai");
                var sito = ModelsManager.SitoModel.Items.Single();
                sito.Proprietario = "Rossi";
                StorageManager.Salva(sito);
                pannello();
                tocca("CloudAnnulla");
                Assert.Equal("", Intestazione(303).Utente);
                StorageManager.Refresh();
                Assert.Equal("Verdi", StorageManager.Siti.Single().Proprietario);
                var annullato = pannello();
                Assert.Contains("CloudEstrai", annullato);
                Assert.DoesNotContain("CloudAnnulla", annullato);
            }
        }

        [Fact]
        public void ImportListsTheSitesOfTheDeviceAndArchivesTheTickedOnes()
        {
            using (var nuvola = new Nuvola())
            using (var schermo = new Schermo())
            {
                // A site stored only on the device is listed by the import page once a session
                // exists; ticking it and archiving uploads it and returns to the site list.
                StorageManager.Salva(Sito(404, "Neri", CloudStatoSync.Aggiornato));
                nuvola.Ricorda();

                Assert.Contains("textNome TextView \"Neri\"", schermo.Host.Start(typeof(CloudImportaPage)));
                schermo.Host.Run("check chkSelezionato");
                schermo.Host.Run("tap CloudArchiviaBtn");
                var siti = schermo.Host.Run("wait 2");
                Assert.Contains("activity: SitiPage", siti);
                Assert.Contains("textNome TextView \"Neri\"", siti);
                // An empty holder in the header means the uploaded site is not locked.
                Assert.Equal("", Intestazione(404).Utente);
            }
        }

        [Fact]
        public void ActivationIsRefusedAndTheAppStaysUnactivated()
        {
            using (var nuvola = new Nuvola())
            using (var schermo = new Schermo())
            {
                // The app is marked unactivated, and the stored password is kept so the test can
                // show that a refused activation leaves it unchanged.
                ProgramManager.IsActivated = false;
                var password = ImpostazioniManager.Impostazioni.Password;

                schermo.Host.Start(typeof(AttivazionePage));
                schermo.Host.Run("tap continuaButton");
                // Continue first runs the connectivity check against the service.
                Assert.Contains("outputLabel TextView \"Check connectivity: OK\"", schermo.Host.Run("wait 1"));

                schermo.Host.Run("type usernameTextBox mario");
                schermo.Host.Run("type passwordTextBox segreto");
                schermo.Host.Run("type codiceTextBox ABC123");
                schermo.Host.Run("type serialTextBox 0001");
                schermo.Host.Run("tap attivaButton");
                // The service refuses these details, so the app stays unactivated and back keeps
                // it on the activation page.
                Assert.Contains("outputLabel TextView \"Not activated\"", schermo.Host.Run("wait 1"));
                Assert.False(ProgramManager.IsActivated);
                Assert.Equal(password, ImpostazioniManager.Impostazioni.Password);
                Assert.Contains("activity: AttivazionePage", schermo.Host.Run("back"));
            }
        }

        [Fact]
        public void HeadersCarryTheLockItsHolderAndTheUploadTime()
        {
            using (var nuvola = new Nuvola())
            {
                nuvola.Ricorda();
                var sito = Sito(505, "Gialli", CloudStatoSync.locking);
                WsCloud.Salva(sito);
                var h = Intestazione(505);
                // A new upload has no lock and no holder, even though the site was sent in the
                // locking state.
                Assert.Equal(CloudStatoSync.unlocked, h.Stato);
                Assert.Equal("", h.Utente);
                // Not newer than the copy just uploaded, or every sync would download it again.
                Assert.False(h.SitoHeaderSysUltimaModifica > sito.SysUltimaModifica);

                // Extract sets the lock and names the logged-in user as holder.
                WsCloud.Estrai(sito);
                h = Intestazione(505);
                Assert.Equal(CloudStatoSync.locked, h.Stato);
                Assert.Equal(Nuvola.Utente, h.Utente);
            }
        }

        [Fact]
        public void SiteComesBackFromTheCloudAsItWasUploaded()
        {
            using (var nuvola = new Nuvola())
            {
                nuvola.Ricorda();
                var sito = Sito(606, "Bruni", CloudStatoSync.locking);
                // One installation is added so the round trip also covers child items.
                sito.Impianti = new List<Impianto> { new Impianto { ID = 7, Tipo = TipoImpianto.Uprog, Descrizione = "Cancello" } };
                WsCloud.Salva(sito);

                var tornato = WsCloud.GetSito(606);
                Assert.Equal("Bruni", tornato.Proprietario);
                Assert.Equal("Forlì", tornato.Citta);
                Assert.Equal(CloudStatoSync.locking, tornato.CloudStato);
                // The modification time must come back unchanged, and the installation must point
                // back to the returned site object.
                Assert.Equal(sito.SysUltimaModifica, tornato.SysUltimaModifica);
                Assert.Equal("Cancello", tornato.Impianti.Single().Descrizione);
                Assert.Same(tornato, tornato.Impianti[0].Sito);
                // An ID that was never uploaded gives null.
                Assert.Null(WsCloud.GetSito(607));
            }
        }

        [Fact]
        public void RefusedLicenceEndsALoggedInSession()
        {
            using (var nuvola = new Nuvola())
            using (var schermo = new Schermo())
            {
                // A local password lets the home page's login succeed; the finally block resets
                // the flags so a failure cannot leave later tests logged in or with a busy
                // command.
                ImpostazioniManager.Impostazioni.Password = "segreto";
                ProgramManager.IsLoggedIn = false;
                try
                {
                    schermo.Host.Start(typeof(HomePage));
                    schermo.Host.Run("tap continuaButton");
                    schermo.Host.Run("type editPass segreto");
                    Assert.Contains("activity: HomePage", schermo.Host.Run("tap loginButton"));
                    Assert.True(ProgramManager.IsLoggedIn);

                    // The wait gives the licence check time to run; the host's exit code must then
                    // be 0.
                    schermo.Host.Run("wait 9");
                    Assert.Equal(0, schermo.Host.ExitCode);
                }
                finally
                {
                    ProgramManager.IsLoggedIn = false;
                    ModelsManager.DiscoveryModel.CommandBusy = false;
                }
            }
        }
    }
}
