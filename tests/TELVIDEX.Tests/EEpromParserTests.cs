/*
 * Builds a hex image of a 2 KB board in memory, parses it with EEpromParser, and writes it back
 * with GetEEPROM. The tests check the parsed fields, a round trip that gives the same text, edits
 * that survive a write and reread, and the fallback for unset or impossible maintenance dates.
 */
using System.Text;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;
using Xunit;

namespace TELVIDEX.Tests
{
    public class EEpromParserTests
    {
        /// <summary>
        /// A 2 KB board with a control unit and a 63-remote receiver (layout 0C), as a device holds it.
        /// </summary>
        internal static string ImmagineCentraleRicevente()
        {
            // The image uses two hex digits per byte, all F, so every byte not written below reads
            // as FF.
            var img = new StringBuilder(new string('F', 2048 * 2));
            Scrivi(img, 0x000, "801122334405FFFFFFFF2481");
            Scrivi(img, 0x00C, "014523FFFFFFD4C3B2A12481");
            Scrivi(img, 0x320, Ascii("cancello sud^"));
            Scrivi(img, 0x340, "1234567890FFFFFF");
            Scrivi(img, 0x348, Ascii("POWER v2.1^"));
            // Day 0F, month 06 and year 18 give 15 June 2024, as the first test asserts; 000123 at
            // 0x366 gives 0x123 manoeuvres, and 07 at 0x360 gives serial number 7.
            Scrivi(img, 0x358, "0F0618");
            Scrivi(img, 0x35C, "000010");
            Scrivi(img, 0x360, "07");
            Scrivi(img, 0x366, "000123");
            Scrivi(img, 0x700, "00C8012C0A14");
            Scrivi(img, 0x7F7, "010C07");
            return img.ToString();
        }

        internal static void Scrivi(StringBuilder img, int indirizzo, string hex)
        {
            // The character offset is the byte address times two, and removing as many characters
            // as are inserted keeps the image 4096 characters long; for example, address 0x358
            // writes from character 0x6B0.
            img.Remove(indirizzo * 2, hex.Length).Insert(indirizzo * 2, hex);
        }

        static string Ascii(string testo)
        {
            var sb = new StringBuilder();
            // Each character becomes its code as two upper-case hex digits; for example, 'c' gives
            // 63.
            foreach (char c in testo)
                sb.Append(((int)c).ToString("X2"));
            return sb.ToString();
        }

        static Scheda Leggi(string immagine)
        {
            var parser = new EEpromParser(TipoProtocollo.TELVIDEX);
            // The mapping type is read from the image before GetScheda runs, and the capacity is
            // half the hex length, which is 2048 for these images.
            var scheda = new Scheda(new Impianto()) { TipoMappatura = parser.GetTipoMappatura(immagine), CapacitaEeprom = immagine.Length / 2 };
            parser.GetScheda(scheda, immagine);
            return scheda;
        }

        [Fact]
        public void ControlUnitAndReceiverImageIsParsedAndWrittenBackToTheSameBytes()
        {
            var immagine = ImmagineCentraleRicevente();
            var scheda = Leggi(immagine);

            Assert.Equal("POWER ", scheda.Centrale.Nome);
            Assert.Equal(new System.DateTime(2024, 6, 15), scheda.Centrale.DataManutenzione);
            Assert.Equal(0x123, scheda.Centrale.Manovre);
            Assert.Equal("7", scheda.Centrale.SerialNumber);
            Assert.Equal(1234567890L, scheda.Impianto.ID);
            Assert.Equal("11223344", scheda.Ricevente.CodiceRicevitore);
            Assert.Equal("05", scheda.Ricevente.CodiceComunita);
            Assert.Single(scheda.Ricevente.Telecomandi);

            var parser = new EEpromParser(TipoProtocollo.TELVIDEX);
            // Writing the unchanged board over its own image must give back exactly the same text.
            Assert.Equal(immagine, parser.GetEEPROM(immagine, scheda).ToString());
        }

        [Fact]
        public void ReceiverEditedInTheModelIsReadBackFromTheWrittenImage()
        {
            var immagine = ImmagineCentraleRicevente();
            var scheda = Leggi(immagine);
            scheda.Ricevente.CodiceRicevitore = "55667788";
            scheda.Centrale.Descrizione = "porta nord";
            scheda.Impianto.ID = 12345;

            var parser = new EEpromParser(TipoProtocollo.TELVIDEX);
            // The edited board is written over the original image and parsed again, so each edit
            // must land where the parser reads it.
            var riletta = Leggi(parser.GetEEPROM(immagine, scheda).ToString());

            Assert.Equal("55667788", riletta.Ricevente.CodiceRicevitore);
            Assert.Equal("porta nord", riletta.Centrale.Descrizione);
            Assert.Equal(12345L, riletta.Impianto.ID);
            Assert.Single(riletta.Ricevente.Telecomandi);
        }

        [Fact]
        public void UnsetOrImpossibleMaintenanceDateIsReadAsAValidDate()
        {
            var immagine = new StringBuilder(ImmagineCentraleRicevente());
            // An all-zero date is read as 1 December 2000.
            Scrivi(immagine, 0x358, "000000");
            Assert.Equal(new System.DateTime(2000, 12, 1), Leggi(immagine.ToString()).Centrale.DataManutenzione);

            // 31 February 2024
            Scrivi(immagine, 0x358, "1F0218");
            // Day 31 in February falls back to the first day of that month and year.
            Assert.Equal(new System.DateTime(2024, 2, 1), Leggi(immagine.ToString()).Centrale.DataManutenzione);
        }
    }
}
