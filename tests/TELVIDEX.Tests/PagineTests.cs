/*
 * Drives the app's pages through the Schermo host with text commands and checks the screen dumps
 * those commands return. SitoCorrente builds one site with one installation and one board parsed
 * from an EEPROM image. It passes the site through StorageManager.Build and makes site,
 * installation and board current in ModelsManager.SitoModel. Every test calls it before starting a
 * page, because the pages take their current site, installation and board from those static
 * models. Each test owns a Schermo in a using block, so its host runs on a fresh storage folder
 * and is disposed at the end.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Widget;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Ubase.UI.Controls.Managers;
using Xunit;

namespace TELVIDEX.Tests
{
    /// <summary>
    /// Joining the "Schermo" collection, whose definition disables parallelization, keeps these
    /// tests from running beside others that touch the same static models.
    /// </summary>
    [Collection("Schermo")]
    public class PagineTests
    {
        /// <summary>
        /// A site with one installation whose board holds a control unit and a receiver, made current as the
        /// site, installation and board pages leave it.
        /// </summary>
        internal static Scheda SitoCorrente()
        {
            // The same image is read twice: first to pick the mapping type, then by GetScheda to
            // fill the board under that mapping.
            var immagine = EEpromParserTests.ImmagineCentraleRicevente();
            var parser = new EEpromParser(TipoProtocollo.TELVIDEX);
            var impianto = new Impianto { Tipo = TipoImpianto.BebaWIFI, Nome = "Impianto prova", Descrizione = "Impianto prova", Schede = new List<Scheda>() };
            var scheda = new Scheda(impianto) { TipoMappatura = parser.GetTipoMappatura(immagine), CapacitaEeprom = 2048, Nome = "Scheda 0" };
            parser.GetScheda(scheda, immagine);
            impianto.Schede.Add(scheda);
            var sito = new Sito { ID = 7, Proprietario = "Rossi", Indirizzo = "Via Roma 1", Citta = "Torino", Impianti = new List<Impianto> { impianto } };
            // The board is taken again from the installation after Build, so the board returned
            // and made current is the one the installation holds afterwards.
            StorageManager.Build(sito);
            scheda = impianto.Schede[0];

            // Set in this order: the list, then the site, the installation and the board that
            // belong to it.
            ModelsManager.SitoModel.Items = new List<Sito> { sito };
            ModelsManager.SitoModel.ItemCorrente = sito;
            ModelsManager.SitoModel.ImpiantoModel.ItemCorrente = impianto;
            ModelsManager.SitoModel.SchedaModel.ItemCorrente = scheda;
            return scheda;
        }

        /// <summary>
        /// Each row gives semicolon-separated commands, the page the last screen must show, a view
        /// id that must appear on it, and the text the screen must reach after back. A null parent
        /// skips the back check. For example, "start CentralePage;tap #1;item parametriListView 0"
        /// runs three commands and must end on EditParametroLogicaPage showing nomeParametro; back
        /// must then lead to CentralePage.
        /// </summary>
        [Theory]
        [InlineData("start SitiPage", "SitiPage", "SitiListView", "Exit the application?")]
        [InlineData("start SitoCorrentePage", "SitoCorrentePage", "ImpiantiListView", "activity: SitiPage")]
        [InlineData("start ImpiantoCorrentePage", "ImpiantoCorrentePage", "linear_layout_header", "activity: SitoCorrentePage")]
        [InlineData("start CentralePage", "CentralePage", "tabcontainer", "activity: ImpiantoCorrentePage")]
        [InlineData("start RiceventePage", "RiceventePage", "RiceventeTabContainer", "activity: ImpiantoCorrentePage")]
        [InlineData("start CentralePage;tap #1;item parametriListView 0", "EditParametroLogicaPage", "nomeParametro", "activity: CentralePage")]
        [InlineData("start RiceventePage;tap #2;item RiceventeTelecomandiListView 0", "EditTelecomandoPage", "txtProprietario", "activity: RiceventePage")]
        [InlineData("start NuovoTelecomandoPage", "NuovoTelecomandoPage", "inizialeTextBox", "activity: RiceventePage")]
        [InlineData("start PasswordPage", "PasswordPage", "confermaButton", "activity: LoginPage")]
        [InlineData("start LoginPage", "LoginPage", "loginButton", "activity: LoginPage")]
        [InlineData("start ImpostazioniPage", "ImpostazioniPage", "buttonSavePref", "activity: HomePage")]
        [InlineData("start UProgBottoniPage", "UProgBottoniPage", "labelstartUPROG", "activity: SitiPage")]
        [InlineData("start UProgBottoniPage;tap imgricercatelecomando;dialog OK", "UProgPage", "labelmsg", null)]
        public void PageOpensWithItsViewsAndBackReachesItsParent(string comandi, string pagina, string vista, string genitore)
        {
            using (var schermo = new Schermo())
            {
                SitoCorrente();
                // Only the UProg pages run with the program activated; the flag is set back to
                // false at the end of the test.
                ProgramManager.IsActivated = pagina.StartsWith("UProg");
                // Every run starts from HomePage, and the commands then move from there.
                schermo.Host.Start(typeof(HomePage));

                string schermata = null;
                // Only the screen returned by the last command is kept and checked.
                foreach (var comando in comandi.Split(';'))
                    schermata = schermo.Host.Run(comando);
                Assert.Contains("activity: " + pagina, schermata);
                // The spaces on both sides make the view id match as a whole token, not as part of
                // a longer id.
                Assert.Contains(" " + vista + " ", schermata);
                // This view is expected on every page in the list.
                Assert.Contains("txtTipoElementoSelezionato", schermata);

                if (genitore != null)
                {
                    schermo.Host.Run("back");
                    // Attendi polls four times a second, so 5 seconds allows up to 20 "wait 0.25"
                    // steps before the last screen is returned.
                    Assert.Contains(genitore, schermo.Attendi(genitore, 5));
                }
                ProgramManager.IsActivated = false;
            }
        }

        [Fact]
        public void SyncPageGoesOnToTheBoardWhenTheStoredCopyHasNoChanges()
        {
            using (var schermo = new Schermo())
            {
                // With the stored copy saved from the current site, it holds no changes, and the
                // control unit button leads straight to CentralePage.
                StorageManager.Salva(SitoCorrente().Impianto.Sito);
                schermo.Host.Start(typeof(ImpiantoCorrentePage));
                schermo.Host.Run("tap #1");
                Assert.Contains("activity: CentralePage", schermo.Host.Run("tap centrale_btn"));
            }
        }

        [Fact]
        public void ABoardRowShownAgainForAnotherBoardShowsThatBoardsTimes()
        {
            using (var schermo = new Schermo())
            {
                var impianto = SitoCorrente().Impianto;
                // Three boards replace the parsed one: board 1 is on and has a read time, board 2
                // is off, and board 3 is on but has never been read.
                var letta = new Scheda(impianto) { ID = 1, IsAccesa = true, SysUltimaLettura = new DateTime(2024, 5, 6, 7, 8, 9) };
                var spenta = new Scheda(impianto) { ID = 2, IsAccesa = false };
                impianto.Schede = new List<Scheda> { letta, spenta, new Scheda(impianto) { ID = 3, IsAccesa = true } };
                ModelsManager.SitoModel.ImpiantoModel.ItemCorrente = impianto;
                schermo.Host.Start(typeof(ImpiantoCorrentePage));
                schermo.Host.Run("tap #1");

                // As the list does when it scrolls: the rows of boards 2 and 1 are given back for boards 1 and 3.
                StandIn.Post(() =>
                {
                    // Posted so that it runs where the activity's views live; the list is looked
                    // up on the current activity.
                    var lista = StandIn.Current.FindViewById<ListView>(Resource.Id.schedeListView);
                    lista.Adapter.GetView(0, lista.GetChildAt(1), lista);
                    lista.Adapter.GetView(2, lista.GetChildAt(0), lista);
                });
                // The dump is split at each "[1]". The part before the first one must show an
                // empty LastScan, and the next part must show board 1's read time, so a reused row
                // does not keep another board's text.
                var righe = schermo.Host.Run("screen").Split("[1]");
                Assert.Contains("LastScan TextView \"\"", righe[0]);
                Assert.Contains("LastScan TextView \"Last read " + letta.SysUltimaLettura + "\"", righe[1]);
            }
        }

        [Fact]
        public void HeaderMenuSavesAndOpensTheSettings()
        {
            using (var schermo = new Schermo())
            {
                SitoCorrente();
                schermo.Host.Start(typeof(SitiPage));
                // Tapping the settings image opens the header menu, whose items include
                // menu_main_settings.
                Assert.Contains("menu_main_settings", schermo.Host.Run("tap ImageButtonSettingsForm"));
                Assert.Contains("Data saved", schermo.Host.Run("menu menu_main_save"));
                // Saving leaves exactly one stored site, the one SitoCorrente built.
                Assert.Single(StorageManager.Siti);

                // The menu is opened again because the save closed it.
                schermo.Host.Run("tap ImageButtonSettingsForm");
                Assert.Contains("activity: ImpostazioniPage", schermo.Host.Run("menu menu_main_settings"));
            }
        }
    }
}
