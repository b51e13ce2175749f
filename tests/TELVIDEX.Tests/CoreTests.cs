/*
 * Unit tests of the shared layer that need no screen: frame building and reply checking in
 * ProtocolloManager, the Encryption round trip, language loading into the static text classes, and
 * site storage through StorageManager. The classes in the Schermo collection change static state
 * (active language, storage path and folder), so xUnit runs them one after another, not in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;
using TELVIDEX.Ubase.Manager;
using TELVIDEX.Ubase.Traduzioni;
using TELVIDEX.Ubase.Utility;
using Xunit;

namespace TELVIDEX.Tests
{
    public class ProtocolloTests
    {
        /// <summary>
        /// Every protocol test builds its board here, so the frames differ only by board ID,
        /// command and arguments.
        /// </summary>
        static Scheda Scheda(int id)
        {
            return new Scheda(new Impianto { PasswordIndice = "00" }) { ID = id };
        }

        [Fact]
        public void RequestFramesCarryPayloadAndChecksum()
        {
            // In each expected frame, the last byte is the low byte of the sum of the bytes before
            // it: 07+00 = 07 here, 0D+00+01 = 0E below, and 04+00+00+00+06+90+1E = B8 in the third
            // frame.
            Assert.Equal("(070007)", ProtocolloManager.GetStringaDaInviare(Scheda(0), Comando.ImpiantoID));
            Assert.Equal("(0D00010E)", ProtocolloManager.GetStringaDaInviare(Scheda(1), Comando.InfoScheda));
            // 04 00 | 00 000348 0F, the crypted part rotated one bit left.
            Assert.Equal("(0400000006901EB8)", ProtocolloManager.GetStringaDaInviare(Scheda(0), Comando.LeggiEEprom, "840", "15"));
        }

        [Fact]
        public void ReplyIsAcceptedOnlyWithItsChecksum()
        {
            // The checksum 79 matches 4D+00+06+10+00+0C+0A = 0x79, so the reply is accepted, and
            // Valore holds the bytes between the two leading ones and the checksum.
            var buona = ProtocolloManager.GetRispostaValida(Scheda(0), Comando.InfoScheda, "(4D000610000C0A79)");
            Assert.True(buona.Ok);
            Assert.Equal("0610000C0A", buona.Valore);

            // Only one data byte changes (0A to 0B), which makes the sum 7A while the frame still
            // carries 79, so the reply is refused.
            var guasta = ProtocolloManager.GetRispostaValida(Scheda(0), Comando.InfoScheda, "(4D000610000C0B79)");
            Assert.False(guasta.Ok);

            // Text that is not a bracketed frame is refused as well.
            Assert.False(ProtocolloManager.GetRispostaValida(Scheda(0), Comando.InfoScheda, "Error").Ok);
        }
    }

    public class EncryptionTests
    {
        [Fact]
        public void EncryptedTextComesBackWithItsKeyOnly()
        {
            // Encrypt and Decrypt with no key given use the same key, so the text comes back; text
            // encrypted under another key does not decrypt to the original this way.
            var cifrato = Encryption.Encrypt("simpass12");
            Assert.NotEqual("simpass12", cifrato);
            Assert.Equal("simpass12", Encryption.Decrypt(cifrato));
            Assert.NotEqual("simpass12", Encryption.Decrypt(Encryption.Encrypt("simpass12", "ALTRACHI")));
        }
    }

    [Collection("Schermo")]
    public class TraduzioniTests
    {
        [Fact]
        public void LanguageFillsTheTextClasses()
        {
            // Imposta reports the code in upper case through LinguaAttiva, and for Italian the
            // Parametri strings are expected in English.
            TraduzioniManager.Imposta("it");
            Assert.Equal("IT", TraduzioniManager.LinguaAttiva);
            Assert.False(string.IsNullOrEmpty(Testi.DiscoveryImpianti));
            Assert.Equal("Motor 1 opening work time", Parametri.Tempo_lavoro_apertura_motore_1);

            // For Polish, Parametri is expected to hold the Italian text and IngressiUscite the
            // Polish text, while Testi still gets a value.
            TraduzioniManager.Imposta("pl");
            Assert.Equal("PL", TraduzioniManager.LinguaAttiva);
            Assert.Equal("Tempo lavoro apertura motore 1", Parametri.Tempo_lavoro_apertura_motore_1);
            Assert.Equal("KONTAKT BEZPIECZEŃSTWA RUCHOMEJ BELKI", IngressiUscite.Safe3);
            Assert.False(string.IsNullOrEmpty(Testi.DiscoveryImpianti));

            // English display with Polish formats: choosing English still loads English.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            TraduzioniManager.Imposta("en");
            Assert.Equal("EN", TraduzioniManager.LinguaAttiva);
            Assert.Equal("Motor 1 opening work time", Parametri.Tempo_lavoro_apertura_motore_1);
        }
    }

    [Collection("Schermo")]
    public class StorageTests
    {
        [Fact]
        public void SavedSitesAreReadBackAndDeletedOnesGo()
        {
            // Each test gets a fresh temporary folder, so sites saved by an earlier test are not
            // read back.
            StorageManager.FullPath = Path.Combine(Path.GetTempPath(), "telvidex-storage-" + Guid.NewGuid());
            StorageManager.DirectorySiti = "";
            var casa = new Sito { ID = 11, Proprietario = "Rossi", Indirizzo = "Via Roma 1", Citta = "Torino", Descrizione = "Casa" };
            var ufficio = new Sito { ID = 12, Proprietario = "Bianchi", Citta = "Milano" };

            Assert.True(StorageManager.Salva(new[] { casa, ufficio }));
            var letti = StorageManager.Siti;
            Assert.Equal(2, letti.Count);
            var letto = letti.Single(x => x.ID == 11);
            Assert.Equal("Rossi", letto.Proprietario);
            Assert.Equal("Via Roma 1", letto.Indirizzo);
            Assert.Equal("Torino", letto.Citta);

            // Salva replaces the stored set, so saving only the second site drops the first on the
            // next read.
            StorageManager.Salva(new[] { ufficio });
            Assert.Equal(new long[] { 12 }, StorageManager.Siti.Select(x => x.ID));
        }

        [Fact]
        public void AnOfflineSiteThatCannotBeReadLeavesTheAccountFolderInUse()
        {
            StorageManager.FullPath = Path.Combine(Path.GetTempPath(), "telvidex-storage-" + Guid.NewGuid());
            StorageManager.DirectorySiti = "";
            // a stored control unit whose parameter limits were cut short
            var centrale = new Centrale { ParametriLogiche = new List<ParametroLogica> { new ParametroLogica() }, ParametriLimiti = "0000" };
            var impianto = new Impianto { ID = 1, Tipo = TipoImpianto.M_MGR, Schede = new List<Scheda> { new Scheda { Centrale = centrale } } };
            Assert.True(StorageManager.Salva(new Sito { ID = 13, Impianti = new List<Impianto> { impianto } }));
            StorageManager.DirectorySiti = "chiave";

            // Record.Exception swallows whatever GetOffline throws on the short limits, so the
            // test checks only the folder left in place.
            Record.Exception(() => StorageManager.GetOffline());
            var cartella = StorageManager.DirectorySiti;
            // The folder is reset before the assertion, so a failure here does not leave later
            // Schermo tests reading the keyed folder.
            StorageManager.DirectorySiti = "";
            Assert.Equal("chiave", cartella);
        }
    }
}
