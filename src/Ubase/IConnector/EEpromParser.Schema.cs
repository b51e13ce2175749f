/*
 * Maps a board's layout type to byte ranges in its EEPROM, and works out that layout type and the
 * EEPROM size from strings read off the board. A whole-EEPROM dump goes to the public
 * GetTipoMappatura, which picks one type-code byte by dump length and passes it to the private
 * overload that turns two-character hex codes into a TipoMappatura. GetEepromSchema then turns the
 * Scheda's TipoMappatura into an EEpromSchema. GetCapacita turns a size code into a byte count,
 * and for two layouts GetEepromSchema overwrites Scheda.CapacitaEeprom itself, so the Scheda
 * passed in is changed as well as read.
 */
using System;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Utility;

namespace TELVIDEX.Ubase.IConnector
{
    public partial class EEpromParser
    {
        /// <summary>
        /// Builds the address map for the board's layout type. Only Telvidex1024SetDefaultOpzioni,
        /// Ricevente8kbTXIXI and BentProntoBfble fill the control-board ranges; receiver-only
        /// layouts leave Centrale and the other control-board ranges unset, and a layout with no
        /// case, such as Nd, returns a schema with nothing set.
        /// </summary>
        public EEpromSchema GetEepromSchema(Scheda s)
        {
            // The schema starts empty and each case fills only its own fields; any field a case
            // does not assign keeps whatever the EEpromSchema constructor gives it.
            var schema = new EEpromSchema();

            // Only s.TipoMappatura picks the case; s.CapacitaEeprom is read as an end address in
            // the first case and overwritten in the TXIXI and BentProntoBfble cases.
            switch(s.TipoMappatura)
            {
                case TipoMappatura.Telvidex1024SetDefaultOpzioni:
                    schema.Ricevente = new EEpromSchemaRicevente();
                    // Codice 0..12 and Telecomandi 12..768 sit back to back inside Range 0..768,
                    // and the control-board block below starts at 0x300, which is the same address
                    // 768.
                    schema.Ricevente.Range = new EEpromRange(0,768);
                    schema.Ricevente.Codice = new EEpromRange(0, 12);
                    schema.Ricevente.Telecomandi = new EEpromRange(12, 768);
                    // Tipo is written in decimal: 2040 is 0x7F8, inside the Opzioni range
                    // 0x7F0..0x7FF.
                    schema.Ricevente.Opzioni = new EEpromRange(0x7F0, 0x7FF);
                    schema.Ricevente.Tipo = 2040;
                    schema.Ricevente.TelecomandiNumero = 63;
                    schema.Ricevente.TelecomandiMax = 63;

                    schema.Centrale = new EEpromSchemaCentrale();
                    // This case does not set the capacity, so Centrale.Range and Parametri end
                    // wherever the caller left s.CapacitaEeprom; with 2048 from GetCapacita,
                    // Centrale.Range spans 0x300..0x800.
                    schema.Centrale.Range = new EEpromRange(0x300, s.CapacitaEeprom);
                    schema.Centrale.Nome = new EEpromRange(840, 856);
                    schema.Centrale.Descrizione = new EEpromRange(800, 832);
                    schema.Centrale.Data = new EEpromRange(856, 858); //, manca ore minuti secondi
                    schema.Centrale.Manovre = new EEpromRange(870, 873);
                    // 0x35C is 860, so this range is 860..863, just before NumeroSerie at 864.
                    schema.Centrale.ManovreAllaUltimaManutenzione = new EEpromRange(0x35C, 863);
                    schema.Centrale.NumeroSerie = new EEpromRange(864, 865);
                    schema.Allarmi = new EEpromRange(903, 1023);
                   
                    // The ID end is start plus 8, giving 832..840, which lies between Descrizione
                    // ending at 832 and Nome starting at 840.
                    var startID = 832;
                    var endID = startID + 8;
                    schema.ID = new EEpromRange(startID, endID);

                    schema.Parametri = new EEpromRange(0x700, s.CapacitaEeprom);
                    schema.Descrizione = new EEpromRange(800, 832);
                    schema.Data = new EEpromRange(856, 859);

                    // Statistiche 0x300..0x400, Tragitto 0x400..0x700 and Parametri from 0x700
                    // follow one another from 768 upward.
                    schema.Statistiche = new EEpromRange(0x300, 0x400);
                    schema.Tragitto = new EEpromRange(0x400, 0x700);
                    schema.Password = new EEpromRange(897, 905);
                    schema.Ingressi = new EEpromRange(0x778, 0x77B);
                    schema.TipoMappa = new EEpromRange(0x7F7, 0x7F8);
                    break;
                // This case and Telvidex1024NuovoFlorida build only Ricevente, leaving Centrale,
                // ID, Allarmi and the other control-board fields unset.
                case TipoMappatura.Telvidex1024:
                    schema.Ricevente = new EEpromSchemaRicevente();
                    schema.Ricevente.Range = new EEpromRange(0, 768);
                    schema.Ricevente.Codice = new EEpromRange(0, 12);
                    schema.Ricevente.Telecomandi = new EEpromRange(12, 768);
                    // These addresses sit 0x400 below Telvidex1024NuovoFlorida's: Opzioni
                    // 0x3F0..0x3FF here against 0x7F0..0x7FF, and Tipo 0x3F9 against 0x7F9.
                    schema.Ricevente.Opzioni = new EEpromRange(0x3F0, 0x3FF);
                    
                    schema.Ricevente.TelecomandiNumero = 63;
                    schema.Ricevente.TelecomandiMax = 63;
                    schema.Ricevente.Tipo = 0x3F9;
                    break;
                case TipoMappatura.Telvidex1024NuovoFlorida:
                    schema.Ricevente = new EEpromSchemaRicevente();
                    schema.Ricevente.Range = new EEpromRange(0, 768);
                    schema.Ricevente.Codice = new EEpromRange(0, 12);
                    schema.Ricevente.Telecomandi = new EEpromRange(12, 768);
                    schema.Ricevente.Opzioni = new EEpromRange(0x7F0, 0x7FF);
                    schema.Ricevente.TelecomandiNumero = 63;
                    schema.Ricevente.TelecomandiMax = 63;
                    schema.Ricevente.Tipo = 0x7F9;
                    break;
                case TipoMappatura.Telvidex2048:
                    schema.Ricevente = new EEpromSchemaRicevente();
                    // Uscita1 to Uscita4 are single addresses, 0x7FE, 0x7FF, 0x7FA and 0x7FB, all
                    // inside the Opzioni range 0x7F0..0x7FF.
                    schema.Ricevente.Range = new EEpromRange(0, 2048);
                    schema.Ricevente.Opzioni = new EEpromRange(0x7F0, 0x7FF);
                    schema.Ricevente.Codice = new EEpromRange(0, 12);
                    schema.Ricevente.Telecomandi = new EEpromRange(12, 0x7F8);
                    schema.Ricevente.Tipo = 0x7F9;
                    // The counts grow fourfold from layout to layout: 128 and 170 here, 512 and
                    // 680 for the 4kb layouts, 2048 and 2720 for the 8kb ones.
                    schema.Ricevente.TelecomandiNumero = 128;
                    schema.Ricevente.TelecomandiMax = 170;
                    schema.Ricevente.Uscita1 = 0x7FE;
                    schema.Ricevente.Uscita2 = 0x7FF;
                    schema.Ricevente.Uscita3 = 0x7FA;
                    schema.Ricevente.Uscita4 = 0x7FB;
                    break;
                // Both labels share one body, so the two 4kb layouts get identical schemas.
                // Opzioni, Tipo and Uscita addresses are the Telvidex2048 ones plus 0x1800; for
                // example, 0x7F9 + 0x1800 = 0x1FF9.
                case TipoMappatura.Ricevente4kb:
                case TipoMappatura.Ricevente4kbNuovoFlorida:
                    schema.Ricevente = new EEpromSchemaRicevente();
                    schema.Ricevente.Range = new EEpromRange(0, 8191);
                    schema.Ricevente.Opzioni = new EEpromRange(0x1FF0, 0x1FFF);
                    schema.Ricevente.Codice = new EEpromRange(0, 12);
                    schema.Ricevente.Telecomandi = new EEpromRange(12, 0x1FF0);
                    schema.Ricevente.Tipo = 0x1FF9;
                    schema.Ricevente.TelecomandiNumero = 512;
                    schema.Ricevente.TelecomandiMax = 680;
                    schema.Ricevente.Uscita1 = 0x1FFE;
                    schema.Ricevente.Uscita2 = 0x1FFF;
                    schema.Ricevente.Uscita3 = 0x1FFA;
                    schema.Ricevente.Uscita4 = 0x1FFB;
                    break;
                case TipoMappatura.Ricevente8kb:
                case TipoMappatura.Ricevente8kbNuovoFlorida:
                    schema.Ricevente = new EEpromSchemaRicevente();
                    // Range ends at 32767 (0x7FFF), and the option addresses are the Telvidex2048
                    // ones plus 0x7800, so Tipo is 0x7F9 + 0x7800 = 0x7FF9. Telecomandi ends at
                    // 0x7F90, which is 32656.
                    schema.Ricevente.Range = new EEpromRange(0, 32767);
                    schema.Ricevente.Opzioni = new EEpromRange(0x7FF0, 0x7FFF);
                    schema.Ricevente.Codice = new EEpromRange(0, 12);
                    schema.Ricevente.Telecomandi = new EEpromRange(12, 0x7F90);
                    schema.Ricevente.Tipo = 0x7FF9;
                    schema.Ricevente.TelecomandiNumero = 2048;
                    schema.Ricevente.TelecomandiMax = 2720;
                    schema.Ricevente.Uscita1 = 0x7FFE;
                    schema.Ricevente.Uscita2 = 0x7FFF;
                    schema.Ricevente.Uscita3 = 0x7FFA;
                    schema.Ricevente.Uscita4 = 0x7FFB;
                    break;
                case TipoMappatura.Ricevente8kbTXIXI:
                    // 0x8000 is 32768. Adding it to every control-board address of the
                    // Telvidex1024SetDefaultOpzioni case places that whole block just past the
                    // receiver Range 0..32767.
                    var transXisml = 0x8000;
                    // The capacity must be assigned on the caller's Scheda before Centrale.Range
                    // and Parametri read it below; it becomes 32768 + 2048 = 34816.
                    s.CapacitaEeprom = transXisml + 2048; //8I8I SML

                    schema.Ricevente = new EEpromSchemaRicevente();
                    schema.Ricevente.Range = new EEpromRange(0, 32767);
                    schema.Ricevente.Opzioni = new EEpromRange(0x7FF0, 0x7FFF);
                    schema.Ricevente.Codice = new EEpromRange(0, 12);
                    schema.Ricevente.Telecomandi = new EEpromRange(12, 0x7F90);
                    schema.Ricevente.Tipo = 0x7FF9;
                    schema.Ricevente.TelecomandiNumero = 2048;
                    schema.Ricevente.TelecomandiMax = 2720;
                    schema.Ricevente.Uscita1 = 0x7FFE;
                    schema.Ricevente.Uscita2 = 0x7FFF;
                    schema.Ricevente.Uscita3 = 0x7FFA;
                    schema.Ricevente.Uscita4 = 0x7FFB;

                    schema.Centrale = new EEpromSchemaCentrale();
                    // With the numbers above, this range is 33536..34816.
                    schema.Centrale.Range = new EEpromRange(transXisml + 0x300, s.CapacitaEeprom);
                    schema.Centrale.Nome = new EEpromRange(transXisml + 840, transXisml + 856);
                    schema.Centrale.Descrizione = new EEpromRange(transXisml + 800, transXisml + 832);
                    schema.Centrale.Data = new EEpromRange(transXisml + 856, transXisml + 858); //, manca ore minuti secondi
                    schema.Centrale.Manovre = new EEpromRange(transXisml + 870, transXisml + 873);
                    schema.Centrale.ManovreAllaUltimaManutenzione = new EEpromRange(transXisml + 0x35C, transXisml + 863);
                    schema.Centrale.NumeroSerie = new EEpromRange(transXisml + 864, transXisml+ 865);
                    schema.Allarmi = new EEpromRange(transXisml + 903, transXisml + 1023);
                   
                    // The startID and endID declared in the first case share the switch block's
                    // scope, so they are reassigned here rather than redeclared; ID becomes
                    // 33600..33608.
                    startID = transXisml + 832;
                    endID = startID + 8;
                    schema.ID = new EEpromRange(startID, endID);
                    schema.Parametri = new EEpromRange(transXisml + 0x700, s.CapacitaEeprom);
                    schema.Descrizione = new EEpromRange(transXisml + 800, transXisml + 832);
                    schema.Data = new EEpromRange(transXisml + 856, transXisml + 859);

                    schema.Statistiche = new EEpromRange(transXisml + 0x300, transXisml + 0x400);
                    schema.Tragitto = new EEpromRange(transXisml + 0x400, transXisml + 0x700);
                    schema.Password = new EEpromRange(transXisml + 897, transXisml + 905);
                    schema.Ingressi = new EEpromRange(transXisml + 0x778, transXisml + 0x77B);
                    schema.TipoMappa = new EEpromRange(transXisml + 0x7F7, transXisml + 0x7F8);
                    break;
                case TipoMappatura.BentProntoBfble:
                    // 0x840 is 2112, so Centrale.Range below spans 768..2112. No Ricevente is
                    // created for this layout.
                    s.CapacitaEeprom = 0x840;
                    schema.Centrale = new EEpromSchemaCentrale();
                    schema.Centrale.Range = new EEpromRange(0x300, s.CapacitaEeprom);
                    // Here Nome (816..832) comes before Descrizione (840..872), the reverse of the
                    // Telvidex1024SetDefaultOpzioni order.
                    schema.Centrale.Nome = new EEpromRange(816, 832);
                    schema.Centrale.Descrizione = new EEpromRange(840, 872);
                    schema.Centrale.Data = new EEpromRange(873, 875); //, manca ore minuti secondi
                    schema.Centrale.Manovre = new EEpromRange(886, 889);
                    schema.Centrale.ManovreAllaUltimaManutenzione = new EEpromRange(877, 880);
                    schema.Centrale.NumeroSerie = new EEpromRange(881, 882);
                    schema.Allarmi = new EEpromRange(903, 943);
                   
                    // 0x340 is 832, giving the same ID range 832..840 as the
                    // Telvidex1024SetDefaultOpzioni case.
                    startID = 0x340;
                    endID = startID + 8;
                    schema.ID = new EEpromRange(startID, endID);

                    // Parametri spans 768..992, so the named fields from 816 to 905 fall inside or
                    // across it.
                    schema.Parametri = new EEpromRange(0x300, 0x3E0);
                   
                    schema.Descrizione = new EEpromRange(840, 872);
                    schema.Data = new EEpromRange(873, 875);
                    schema.Statistiche = new EEpromRange(890, 891);
                    schema.Tragitto = new EEpromRange(884, 885);
                    schema.Password = new EEpromRange(897, 905);
                    schema.Ingressi = new EEpromRange(892, 895);
                    // Address 1000 is 0x3E8, the byte the dump-based GetTipoMappatura reads for
                    // 0x1080-character dumps.
                    schema.TipoMappa = new EEpromRange(1000, 1001);
                    break;
                       
            }

            return schema;
        }

        /// <summary>
        /// Unknown codes, including an empty string, fall to Telvidex1024NuovoFlorida rather than
        /// Nd; only "11" and "FF" give Nd. Each layout accepts a code and its nibble-swapped form,
        /// such as "0F" and "F0", except "01"/"0C".
        /// </summary>
        TipoMappatura GetTipoMappatura(string valore, bool flag)
        {
            // The default is set before the switch, so a null valore, which matches no case, also
            // gives Telvidex1024NuovoFlorida. Matching is case-sensitive, so "0f" gets the default
            // too.
            var mappatura = TipoMappatura.Telvidex1024NuovoFlorida;
            switch(valore)
            {
                case "01":
                case "0C":
                    mappatura = TipoMappatura.Telvidex1024SetDefaultOpzioni;
                    break;
                case "11":
                    mappatura = TipoMappatura.Nd;
                    break;
                case "0F":
                case "F0":
                    mappatura = TipoMappatura.Telvidex2048;
                    break;
                case "0A":
                case "A0":
                    mappatura = TipoMappatura.Ricevente4kb;
                    break;
                case "06":
                case "60":
                    mappatura = TipoMappatura.Ricevente4kbNuovoFlorida;
                    break;
                case "08":
                case "80":
                    mappatura = TipoMappatura.Ricevente8kb;
                    break;
                // A dump-based lookup reaches this pair only through the 0x10000 or 0x11000 length
                // branches.
                case "C8":
                case "8C":
                    mappatura = TipoMappatura.Ricevente8kbTXIXI;
                    break;
                case "05":
                case "50":
                    mappatura = TipoMappatura.Ricevente8kbNuovoFlorida;
                    break;
                case "D0":
                case "0D":
                    mappatura = TipoMappatura.BentProntoBfble;
                    break;
                case "FF":
                    mappatura = TipoMappatura.Nd;
                    break;
            }
            return mappatura;
        }

        //passando un risultato di una lettura di una intera eeprom di scheda
        public TipoMappatura GetTipoMappatura(string eeprom)
        {
            // A null eeprom throws NullReferenceException at the first Length check. The ifs are
            // separate but test different lengths, so at most one of them runs.
            var valore = eeprom;
            // A dump string holds two hex characters per byte, so 0x1000 characters is a 2048-byte
            // dump and the type code at byte 0x7F9 sits at character offset 0x7F9 * 2 only if
            // GetValore converts; the lengths checked here are 0x1000, 0x4000, 0x10000, 0x11000
            // and 0x1080 characters, and any other length leaves valore as the whole dump, which
            // matches no case and yields the Telvidex1024NuovoFlorida default.
            if (eeprom.Length == 0x1000)
            {
                // When the byte at 0x7F9 is "07", the code is taken instead from 0x7F7, where the
                // Telvidex1024SetDefaultOpzioni schema puts TipoMappa.
                valore = GetValore(eeprom, 0x7F9, 1);
                if(valore == "07")
                {
                    valore = GetValore(eeprom, 0x7F7, 1);
                }
            }
            if (eeprom.Length == 0x4000)
            {
                // 0x1FF9 is the Ricevente.Tipo address of the 4kb layouts; there is no second read
                // here.
                valore = GetValore(eeprom, 0x1FF9, 1);
            }
            if (eeprom.Length == 0x10000)
            {
                // 0x7FF9 is the Ricevente.Tipo address of the 8kb layouts.
                valore = GetValore(eeprom, 0x7FF9, 1);
            }
            if (eeprom.Length == 0x11000)
            {
                // An 8kb code read here is replaced by a second read at 0x7FF9 + 2048 = 0x87F9, in
                // the block past 0x8000; that byte must be "C8" or "8C" to yield
                // Ricevente8kbTXIXI.
                valore = GetValore(eeprom, 0x7FF9, 1);
                if(valore == "08" || valore == "80")
                {
                    valore = GetValore(eeprom, 0x7FF9 + 2048, 1);
                }
            }
            if (eeprom.Length == 0x1080)
            {
                // 0x3E8 is 1000, the start of TipoMappa in the BentProntoBfble schema; a "07"
                // there falls back to byte 999.
                valore = GetValore(eeprom, 0x3E8, 1);
                if(valore == "07")
                {
                    valore = GetValore(eeprom, 0x3E8 - 1, 1);
                }
            }
           
            // Whichever branch ran, the two-character code is mapped by the private overload,
            // which gives its default for any string outside its cases.
            return GetTipoMappatura(valore, true);
        }

        /// <summary>
        /// Null, empty and unknown codes give 2048, the same as "06", and matching is
        /// case-sensitive, so "0a" also gives 2048. Codes "03" to "0B" double from 256 at each
        /// step, so code n gives 256 × 2^(n−3); for example "0A" is 10, giving 256 × 128 = 32768.
        /// "00" gives 0.
        /// </summary>
        public int GetCapacita(string risposta)
        {
            var capacita = 2048;
            if(string.IsNullOrEmpty(risposta))
            {
                return capacita;
            }
            switch (risposta)
            {
                case "00":
                    capacita = 0;
                    break;
                case "03":
                    capacita = 256;
                    break;
                case "04":
                    capacita = 512;
                    break;
                case "05":
                    capacita = 1024;
                    break;
                case "06":
                    capacita = 2048;
                    break;
                case "07":
                    capacita = 4096;
                    break;
                case "08":
                    capacita = 8192;
                    break;
                case "09":
                    capacita = 16384;
                    break;
                case "0A":
                    capacita = 32768;
                    break;
                case "0B":
                    capacita = 65536;
                    break;
                default:
                    capacita = 2048;
                    break;
            }
            return capacita;
        }
    }
}
