/*
 * Tests receivers both through the pages and directly through SchedaManager and EEpromParser. The
 * page tests add a receiver to a site, add, edit and delete remotes and change outputs. After each
 * step they reload storage with StorageManager.Refresh, so the checks read the saved copy rather
 * than the in-memory models. Another test leaves the receiver page and clears the board to check
 * that nothing more refreshes. NuovaRicevente builds an in-memory Clonix 128 board for the
 * serial-number and EEPROM round-trip tests.
 */
using System.Collections.Generic;
using System.Linq;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using TELVIDEX.Android.Ubase.UI;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;
using TELVIDEX.Ubase.Manager;
using Xunit;

namespace TELVIDEX.Tests
{
    [Collection("Schermo")]
    public class RiceventiTests
    {
        /// <summary>A Clonix 128 receiver board with no remote, built as a new receiver of a site is.</summary>
        static Scheda NuovaRicevente(EEpromParser parser)
        {
            // The board is added to its own installation's list, so anything that walks the
            // installation's boards finds it.
            var scheda = new Scheda(new Impianto { Tipo = TipoImpianto.EElink, TipoSito = TipoSito.Utilizzo, Schede = new List<Scheda>() });
            scheda.Impianto.Schede.Add(scheda);
            // Single requires exactly one mapping named "Clonix 128".
            scheda.TipoMappatura = EElinkManager.Tipologie.Single(x => x.Nome == "Clonix 128").Tipo;
            scheda.Ricevente = new Ricevente(scheda) { CodiceComunita = "00", CodiceRicevitore = "FFFFFFFF" };
            // The schema follows the mapping type, so TipoMappatura is set first; the remote count
            // and maximum are then copied from it.
            scheda.Schema = parser.GetEepromSchema(scheda);
            scheda.Ricevente.TelecomandiNumero = scheda.Schema.Ricevente.TelecomandiNumero;
            scheda.Ricevente.TelecomandiMax = scheda.Schema.Ricevente.TelecomandiMax;
            // The starting image is built from an empty string, for a board that has no EEPROM
            // read yet.
            scheda.Eeprom = parser.GetEEPROM(string.Empty, scheda).ToString();
            return scheda;
        }

        [Fact]
        public void ReceiverAddedToASiteTakesRemotesThatAreEditedAndDeleted()
        {
            using (var schermo = new Schermo())
            {
                // Avvio resets the static state to that of a fresh start on this host's folder.
                Riavvio.Avvio(schermo);
                var sito = new Sito { ID = 5, Proprietario = "Rossi" };
                ModelsManager.SitoModel.Items = new List<Sito> { sito };
                ModelsManager.SitoModel.ItemCorrente = sito;
                schermo.Host.Start(typeof(SitoCorrentePage));
                schermo.Host.Run("tap nuovoButton");
                // OK with no type checked keeps the dialog for a choice
                Assert.Contains("Add receiver", schermo.Host.Run("dialog OK"));
                schermo.Host.Run("dialog Clonix 128");
                // Choosing Clonix 128 and confirming adds the device, and the site then lists one.
                Assert.Contains("Devices: 1", schermo.Host.Run("dialog OK"));
                schermo.Host.Run("item ImpiantiListView 0");
                schermo.Host.Run("tap ricevente_btn");
                schermo.Host.Run("tap #2");
                schermo.Host.Run("tap NuovoRiceventeButton");
                Assert.Contains("Add remote control", schermo.Host.Run("dialog OK"));
                schermo.Host.Run("dialog Enter by label");
                schermo.Host.Run("dialog OK");
                // Starting serial 1234505 with the fourth entry (index 3) of finaleComboBox adds
                // four remotes, so the counter reads 4 of the receiver's 128.
                schermo.Host.Run("type inizialeTextBox 1234505");
                schermo.Host.Run("select finaleComboBox 3");
                Assert.Contains("Remote controls: 4/128", schermo.Host.Run("tap confermaButton"));
                StorageManager.Refresh();
                Assert.Equal(4, StorageManager.Siti.Single().Impianti.Single().Schede.Single().Ricevente.Telecomandi.Count);

                schermo.Host.Run("item RiceventeTelecomandiListView 0");
                schermo.Host.Run("tap editButton");
                schermo.Host.Run("type txtProprietario Neri");
                schermo.Host.Run("tap editButton");
                Assert.Contains("Proprietario TextView \"Neri\"", schermo.Host.Run("back"));
                StorageManager.Refresh();
                Assert.Contains(StorageManager.Siti.Single().Impianti.Single().Schede.Single().Ricevente.Telecomandi, x => x.Proprietario == "Neri");

                schermo.Host.Run("tap ModificaRiceventeButton");
                // Checking all rows, then deleting, empties the list; the next tap on
                // ModificaRiceventeButton closes editing, and storage then holds no remote.
                schermo.Host.Run("check check");
                Assert.Contains("Remote controls: 0/128", schermo.Host.Run("tap EliminaRiceventeButton"));
                schermo.Host.Run("tap ModificaRiceventeButton");
                StorageManager.Refresh();
                Assert.Empty(StorageManager.Siti.Single().Impianti.Single().Schede.Single().Ricevente.Telecomandi);

                // the outputs offered (None … Timed, Pedestrian, Alarm, Light) are stored as the type chosen
                schermo.Host.Run("tap #1");
                schermo.Host.Run("tap ModificaRiceventeButton");
                // Indices 4 and 6 of the output lists are stored as Pedonale and Luminoso.
                schermo.Host.Run("select RiceventeUscita1Text 4");
                schermo.Host.Run("select RiceventeUscita2Text 6");
                schermo.Host.Run("tap ModificaRiceventeButton");
                StorageManager.Refresh();
                var ricevente = StorageManager.Siti.Single().Impianti.Single().Schede.Single().Ricevente;
                Assert.Equal(new[] { TipoUscita.Pedonale, TipoUscita.Luminoso }, new[] { ricevente.Uscita1, ricevente.Uscita2 });
            }
        }

        [Fact]
        public void ReceiverPageLeftRefreshesNoMoreWhenTheBoardIsCleared()
        {
            using (var schermo = new Schermo())
            {
                // The site built by PagineTests.SitoCorrente becomes current, so the receiver page
                // has a board to show.
                PagineTests.SitoCorrente();
                // no command running, as after a start
                ModelsManager.DiscoveryModel.CommandBusy = false;
                schermo.Host.Start(typeof(RiceventePage));
                // Back from the receiver page leads to the installation page.
                Assert.Contains("activity: ImpiantoCorrentePage", schermo.Host.Run("back"));
                schermo.Host.Run("start UProgBottoniPage");
                schermo.Host.Run("tap Options");
                // a clone leaves no current board
                schermo.Host.Run("tap layoutClonaTelecomandoMaster");
                // After the clone the current board is null, which the receiver page left behind
                // must bear.
                Assert.Null(ModelsManager.SitoModel.SchedaModel.ItemCorrente);
                // Six seconds later the screen still shows UProgPage.
                Assert.Contains("activity: UProgPage", schermo.Host.Run("wait 6"));
            }
        }

        [Fact]
        public void SerialWithAnAddressOverSixIsRefused()
        {
            using (var schermo = new Schermo())
            {
                Riavvio.Avvio(schermo);
                // The board is made current so that NuovoTelecomandoPage adds to it.
                var scheda = NuovaRicevente(new EEpromParser(TipoProtocollo.Legacy));
                ModelsManager.SitoModel.ImpiantoModel.SchedaModel.ItemCorrente = scheda;
                schermo.Host.Start(typeof(NuovoTelecomandoPage));
                // 1234905 differs only in its fifth digit from the 1234505 that the other test
                // accepts.
                schermo.Host.Run("type inizialeTextBox 1234905");
                var rifiutato = schermo.Host.Run("tap confermaButton");
                Assert.Contains("activity: NuovoTelecomandoPage", rifiutato);
                Assert.Contains("Serial number is not valid", rifiutato);
                // Remotes stays null: the refused serial added nothing, not even an empty list.
                Assert.Null(scheda.Ricevente.Telecomandi);
            }
        }

        [Fact]
        public void RemotesAreNumberedOnFromTheFirstSerialAndTheEepromImageHoldsThem()
        {
            var parser = new EEpromParser(TipoProtocollo.Legacy);
            var scheda = NuovaRicevente(parser);
            var matrice = new Telecomando { Uscita1 = TipoTasto.Tasto1 };

            // Locale separators split the serial as dots do.
            Assert.True(SchedaManager.AggiungiTelecomandi(scheda.Ricevente, "1234,5,08", 3, matrice, 0));
            // Three remotes from group 08 give 08, 09 and 10; the labels are sorted as strings
            // before the comparison.
            Assert.Equal(new[] { "1234.5.08", "1234.5.09", "1234.5.10" }, scheda.Ricevente.Telecomandi.Select(x => x.Etichetta).OrderBy(x => x));
            // Adding remotes gives the receiver a code other than the blank FFFFFFFF it was built
            // with.
            Assert.NotEqual("FFFFFFFF", scheda.Ricevente.CodiceRicevitore);
            // An underscore is not taken as a separator, so this serial is refused and false is
            // returned.
            Assert.False(SchedaManager.AggiungiTelecomandi(scheda.Ricevente, "1234.5_08", 1, matrice, 0));
            // Group 00 is group 100 of the same progressive number.
            Assert.True(SchedaManager.AggiungiTelecomandi(scheda.Ricevente, "1234.5.00", 1, matrice, 0));
            Assert.Equal("1234.5.100", ProtocolloManager.GetEtichetta(scheda.Ricevente.Telecomandi.Single(x => x.Etichetta == "1234.5.00")));

            // The image is built over the board's current EEPROM, then parsed into a new board to
            // check that code, serials and outputs survive the round trip.
            var immagine = parser.GetEEPROM(scheda.Eeprom, scheda).ToString();
            // The capacity is the image's hex length halved, one byte per two chars.
            var riletta = new Scheda(new Impianto()) { TipoMappatura = parser.GetTipoMappatura(immagine), CapacitaEeprom = immagine.Length / 2 };
            parser.GetScheda(riletta, immagine);
            Assert.Equal(scheda.Ricevente.CodiceRicevitore, riletta.Ricevente.CodiceRicevitore);
            Assert.Equal(scheda.Ricevente.Telecomandi.Select(x => x.SerialNumber), riletta.Ricevente.Telecomandi.Select(x => x.SerialNumber));
            Assert.All(riletta.Ricevente.Telecomandi, x => Assert.Equal(TipoTasto.Tasto1, x.Uscita1));
        }
    }
}
