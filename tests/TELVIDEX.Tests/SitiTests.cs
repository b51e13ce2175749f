/*
 * Tests site and installation lists through the pages, and checks what a restart finds in storage.
 * Riavvio.Esegui runs AndroidHost.dll as a separate dotnet process on the same storage folder,
 * feeds it commands on standard input and splits its output into one screen per command.
 * Riavvio.Avvio instead resets the in-process static state to what StartupPage leaves, so each
 * test starts with no sites and no cloud account. SitiTests creates, edits, deletes and searches
 * sites and installations, checks the dashes stored for a blank owner or address, and lists
 * control units due for maintenance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Managers;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.UI.Controls.Managers;
using TELVIDEX.Ubase.Utility;
using Xunit;

namespace TELVIDEX.Tests
{
    /// <summary>
    /// The app started anew, as its own process (the host's console), on a storage folder: what a restart finds
    /// there. Its licence timers end with it.
    /// </summary>
    internal static class Riavvio
    {
        /// <summary>The screens after each command, once the splash has led to the home page.</summary>
        internal static string[] Esegui(string cartella, params string[] comandi)
        {
            // The host is run with dotnet from the test output folder, with all three standard
            // streams redirected.
            var avvio = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll") + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            // The same storage folder as the in-process host, so the new process reads what the
            // test saved.
            avvio.Environment["ANDROID_STORAGE"] = cartella;
            // English, so the screen texts match those asserted.
            avvio.Environment["LANG"] = "en";
            // No cloud answers there.
            avvio.Environment["TELVIDEX_CLOUD_URL"] = "http://127.0.0.1:9/CloudService.svc";
            using (var processo = Process.Start(avvio))
            {
                // Standard error is read asynchronously before output is read, so neither pipe can
                // fill up and block the other.
                var errori = processo.StandardError.ReadToEndAsync();
                // The leading "wait 3" lets the splash reach the home page, and the final quit
                // ends the process.
                processo.StandardInput.Write("wait 3\n" + string.Join("\n", comandi) + "\nquit\n");
                // Closing standard input marks the end of the commands for the host.
                processo.StandardInput.Close();
                var uscita = processo.StandardOutput.ReadToEnd();
                // The process must exit within 60 seconds, or the test fails.
                Assert.True(processo.WaitForExit(60000));
                // Any text on standard error fails the test.
                Assert.Equal("", errori.Result);
                // The output is split at each prompt; the first two pieces are dropped, so element
                // 0 is the screen of the first given command.
                return uscita.Split("\n> ").Skip(2).ToArray();
            }
        }

        /// <summary>The state that StartupPage leaves, on the folder of this host: no cloud account, the sites read from storage.</summary>
        internal static void Avvio(Schermo schermo)
        {
            // The English texts are set here, as they are for the separate process.
            Costanti.NomeApplicazione = "U-Base2";
            TraduzioniManager.Imposta("en");
            // With no sites directory, Refresh reads the sites from the storage folder this
            // Schermo set.
            StorageManager.DirectorySiti = "";
            StorageManager.Refresh();
            // No cloud user and not demo mode: only local storage is used.
            ImpostazioniManager.Impostazioni.CloudUsername = null;
            ProgramManager.IsDemo = false;
            ModelsManager.SitoModel.Items = new List<Sito>();
        }
    }

    [Collection("Schermo")]
    public class SitiTests
    {
        [Fact]
        public void NewSiteEditedAndAnotherDeletedAreWhatARestartLists()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                schermo.Host.Start(typeof(SitiPage));
                // The one-second waits let each new site be saved and listed before the next step.
                schermo.Host.Run("tap NuovoButton");
                schermo.Host.Run("wait 1");
                schermo.Host.Run("tap NuovoButton");
                Assert.Contains("Sites: 2", schermo.Host.Run("wait 1"));

                schermo.Host.Run("item SitiListView 0");
                schermo.Host.Run("tap #0");
                schermo.Host.Run("tap editButton");
                schermo.Host.Run("type txtProprietario Rossi Mario");
                schermo.Host.Run("type txtIndirizzo Via Roma 1");
                schermo.Host.Run("type txtCitta Torino");
                schermo.Host.Run("type txtDescrizione Villa");
                schermo.Host.Run("tap editButton");
                // Back shows the address and city joined in one text.
                Assert.Contains("\"Via Roma 1 Torino\"", schermo.Host.Run("back"));

                // Holding a row offers a delete dialog; confirming it deletes the second site.
                Assert.Contains("Delete Site", schermo.Host.Run("hold SitiListView 1"));
                Assert.Contains("Site deleted", schermo.Host.Run("dialog OK"));
                schermo.Host.Run("wait 1");

                // Only the first screen of the restarted process is needed; it must list the
                // remaining site with the edited owner.
                var riavviata = Riavvio.Esegui(schermo.Cartella, "start SitiPage")[0];
                Assert.Contains("Sites: 1", riavviata);
                Assert.Contains("\"Rossi Mario\"", riavviata);
            }
        }

        [Fact]
        public void SearchOpensTheSiteFoundAndAnEmptySearchShowsThemAll()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                StorageManager.Salva(new[]
                {
                    new Sito { ID = 2, Proprietario = "Rossi", Indirizzo = "Via Roma 1", Citta = "Torino", DataCreazione = new DateTime(2024, 1, 1) },
                    new Sito { ID = 1, Proprietario = "Bianchi", Indirizzo = "Corso Italia 5", Citta = "Milano", Descrizione = "Condominio", DataCreazione = new DateTime(2024, 2, 1) }
                });
                schermo.Host.Start(typeof(SitiPage));
                schermo.Host.Run("tap CercaButton");
                // The lowercase term matches the capitalised description, and only that site is
                // listed.
                schermo.Host.Run("type CercaTextBox condominio");
                Assert.Contains("Sites: 1", schermo.Host.Run("tap CercaButton"));
                schermo.Host.Run("item SitiListView 0");
                Assert.Contains("\"Bianchi\"", schermo.Host.Run("tap #0"));

                schermo.Host.Run("back");
                // After coming back, two taps on search list both sites again.
                schermo.Host.Run("tap CercaButton");
                Assert.Contains("Sites: 2", schermo.Host.Run("tap CercaButton"));

                schermo.Host.Run("tap CercaButton");
                schermo.Host.Run("type CercaTextBox condominio");
                schermo.Host.Run("tap CercaButton");
                // The held row is the site found, not the first site of the full list.
                Assert.Contains("\"\t Bianchi\"", schermo.Host.Run("hold SitiListView 0"));
            }
        }

        [Fact]
        public void InstallationSearchSkipsUnlabelledRemotesAndTheRowFoundIsTheOneOpenedOrDeleted()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                var sito = new Sito { ID = 5, Impianti = new List<Impianto>() };
                foreach (var nome in new[] { "Cancello", "Garage" })
                {
                    // IDs follow the list count, so the installations get 0 and 1 and their boards
                    // the same.
                    var impianto = new Impianto { ID = sito.Impianti.Count, Nome = nome, Sito = sito, Schede = new List<Scheda>() };
                    var scheda = new Scheda(impianto) { ID = sito.Impianti.Count };
                    // Each board's receiver holds one remote without a label, which the
                    // installation search must get past.
                    scheda.Ricevente = new Ricevente(scheda) { Telecomandi = new List<Telecomando> { new Telecomando() } };
                    impianto.Schede.Add(scheda);
                    sito.Impianti.Add(impianto);
                }
                ModelsManager.SitoModel.Items = new List<Sito> { sito };
                ModelsManager.SitoModel.ItemCorrente = sito;

                schermo.Host.Start(typeof(SitoCorrentePage));
                schermo.Host.Run("tap cercaButton");
                schermo.Host.Run("type cercaTextBox garage");
                // Only the installation whose name matches "garage" remains.
                Assert.Contains("Devices: 1", schermo.Host.Run("tap cercaButton"));
                Assert.Contains("\"\t Garage\"", schermo.Host.Run("hold ImpiantiListView 0"));
                schermo.Host.Run("dialog Cancel");
                // Opening row 0 of the filtered list shows board 1, the board of the installation
                // found.
                Assert.Contains("idEsteso TextView \"[001] \"", schermo.Host.Run("item ImpiantiListView 0"));
            }
        }

        [Fact]
        public void SiteSavedWithoutOwnerOrAddressGetsDashes()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                // A blank owner and a missing address are both stored as "---", while the given
                // city is kept.
                ModelsManager.SitoModel.SalvaOffline(null, new Sito { ID = 3, Proprietario = " ", Citta = "Asti" });

                StorageManager.Refresh();
                var sito = StorageManager.Siti.Single();
                Assert.Equal("---", sito.Proprietario);
                Assert.Equal("---", sito.Indirizzo);
                Assert.Equal("Asti", sito.Citta);
            }
        }

        [Fact]
        public void MaintenanceTabListsTheControlUnitsDueForService()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                var impianto = new Impianto { ID = 4, Descrizione = "Cancello", Schede = new List<Scheda>() };
                var scheda = new Scheda(impianto) { ID = 0 };
                // The next service is five days away, which the maintenance tab shows as its day
                // count.
                scheda.Centrale = new Centrale(scheda) { DataManutenzione = DateTime.Today.AddYears(-1), DataManutenzioneProssima = DateTime.Today.AddDays(5) };
                impianto.Schede.Add(scheda);
                // A board holding only a receiver has no control unit, so it gives no maintenance
                // row: the list has exactly one row.
                var soloRicevente = new Scheda(impianto) { ID = 1 };
                soloRicevente.Ricevente = new Ricevente(soloRicevente);
                impianto.Schede.Add(soloRicevente);
                var sito = new Sito { ID = 4, Impianti = new List<Impianto> { impianto } };
                ModelsManager.SitoModel.Items = new List<Sito> { sito };
                ModelsManager.SitoModel.ItemCorrente = sito;

                schermo.Host.Start(typeof(SitoCorrentePage));
                var manutenzione = schermo.Host.Run("tap Maintenance");
                Assert.Contains("ManutenzioneListView ListView (1 rows)", manutenzione);
                Assert.Contains("TxtGiorni TextView \"5\"", manutenzione);
            }
        }
    }
}
