/*
 * Builds a fixed catalogue of default logic parameters, one ParametroLogica per entry, each with a
 * name, a Posizione and, for many entries, a starting Valore. Entries are added in ascending
 * Posizione order from 0 to 127, and no Posizione repeats, so a position identifies one entry even
 * where names coincide. Entries that set no Tipo fill most of the range up to 91, and Switch
 * entries fill 92 to 127 plus 48 and 49. A final pass stamps the caller's mapping type on every
 * entry and derives IsOnOff from Tipo before the list is returned.
 */
namespace TELVIDEX.Ubase.IConnector
{
    using System.Collections.Generic;
    using TELVIDEX.Ubase.Entita;

    public partial class EEpromParser
    {
        /// <summary>
        /// The tipo argument does not change which entries are produced or their values. It is only
        /// copied onto each entry in the final loop, so every mapping type gets the same set. Each
        /// call constructs new objects, so a caller editing the returned entries does not affect
        /// the result of a later call.
        /// </summary>
        private IEnumerable<ParametroLogica> GetParametriStandard(TipoMappatura tipo)
        {
            // A List keeps insertion order, so callers that enumerate the result see entries by
            // ascending Posizione.
            var list=new List<ParametroLogica>();
            // The entries from here to Posizione 10 sit two positions apart (0, 2, 4, 6, 8, 10),
            // unlike the later block where most neighbours are one apart. Any entry inserted here
            // needs a Posizione no other entry uses.
            list.Add(new ParametroLogica{Nome="Tempo lavoro",Posizione=0,Valore=60});
            list.Add(new ParametroLogica{Nome="Tempo lavoro motore 1",Posizione=2,Valore=60});
            list.Add(new ParametroLogica{Nome="Tempo lavoro motore 2",Posizione=4,Valore=60});
            list.Add(new ParametroLogica{Nome="Tempo veloce apertura",Posizione=6,Valore=15});
            list.Add(new ParametroLogica{Nome="Tempo veloce chiusura",Posizione=8,Valore=15});
            list.Add(new ParametroLogica{Nome="Tempo lavoro pedonale",Posizione=10,Valore=6});
            list.Add(new ParametroLogica{Nome="TCA",Posizione=20,Valore=40});
            list.Add(new ParametroLogica{Nome="Tempo sfasamento apertura",Posizione=30,Valore=3});
            list.Add(new ParametroLogica{Nome="Tempo sfasamento chiusura",Posizione=32,Valore=3});
            // Tempo rallentamento, like the entries at 65 and 66, sets no Valore, so it carries
            // whatever default ParametroLogica gives that property.
            list.Add(new ParametroLogica{Nome="Tempo rallentamento",Posizione=40});
            // These two switches at 48 and 49 are the only Switch entries below position 92. Like
            // every switch here, they set no Valore.
            list.Add(new ParametroLogica{Nome="Serratura sempre attiva",Posizione=48, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Serratura attiva in chiusura",Posizione=49, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Tempo sgombero",Posizione=50,Valore=15});
            list.Add(new ParametroLogica{Nome="Corrente preriscaldo",Posizione=60,Valore=30});
            // The name Tempo sgombero appears at 50, 65 and 66, so a lookup by Nome matches more
            // than one entry, and only Posizione tells them apart.
            list.Add(new ParametroLogica{Nome="Tempo sgombero",Posizione=65});
            list.Add(new ParametroLogica{Nome="Tempo sgombero",Posizione=66});
            // Positions 67 to 69 and 74 to 91 are filled one apart, while 70 and 72 stay two
            // apart. Most entries from here to 91 start at 50, and Coppia di frenatura at 90
            // explicitly sets 0.
            list.Add(new ParametroLogica{Nome="Coppia motore 1", Posizione=67, Valore=50});
            list.Add(new ParametroLogica{Nome="Coppia motore 2", Posizione=68, Valore=50});
            list.Add(new ParametroLogica{Nome="Velocita rallentamento",Posizione=69,Valore=50});
            list.Add(new ParametroLogica{Nome="Tempo veloce motore 1",Posizione=70,Valore=15});
            list.Add(new ParametroLogica{Nome="Tempo veloce motore 2",Posizione=72,Valore=15});
            list.Add(new ParametroLogica{Nome="Coppia rallentamento motore 1",Posizione=74,Valore=50});
            list.Add(new ParametroLogica{Nome="Coppia rallentamento apertura",Posizione=75, Valore=50});
            list.Add(new ParametroLogica{Nome="Coppia rallentamento motore 2",Posizione=76, Valore=50});
            list.Add(new ParametroLogica{Nome="Coppia rallentamento chiusura", Posizione=77, Valore=50});
            list.Add(new ParametroLogica{Nome="Tempo spunto", Posizione=78, Valore=50});
            list.Add(new ParametroLogica{Nome="Coppia rallentamento",Posizione=79, Valore=50});
            list.Add(new ParametroLogica{Nome="Coppia",Posizione=80, Valore=50});
            list.Add(new ParametroLogica{Nome="Coppia apertura",Posizione=81, Valore=50});
            list.Add(new ParametroLogica{Nome="Coppia chiusura",Posizione=82, Valore=50});
            list.Add(new ParametroLogica{Nome="Sensibilità encoder",Posizione=83, Valore=2});
            list.Add(new ParametroLogica{Nome="Apertura farmacia",Posizione=84, Valore=25});
            list.Add(new ParametroLogica{Nome="Velocità apertura",Posizione=85, Valore=50});
            list.Add(new ParametroLogica{Nome="Velocità chiusura",Posizione=86, Valore=50});
            list.Add(new ParametroLogica{Nome="Spazio rallentamento",Posizione=87, Valore=50});
            list.Add(new ParametroLogica{Nome="Tempo allarme",Posizione=88, Valore=30});
            list.Add(new ParametroLogica{Nome="Apertura parziale",Posizione=89, Valore=50});
            list.Add(new ParametroLogica{Nome="Coppia di frenatura",Posizione=90, Valore=0});
            list.Add(new ParametroLogica{Nome="Frenatura emergenza",Posizione=91, Valore=60});
            // From here to 127, every position holds one Switch entry, 36 in all, none with a
            // Valore.
            list.Add(new ParametroLogica{Nome="Test phot apertura",Posizione=92, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Test phot chiusura",Posizione=93, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Test costa",Posizione=94, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="2° funzione start",Posizione=95, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Master/Slave",Posizione=96, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Codice fisso",Posizione=97, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Test fotocellule",Posizione=98, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Apprendimento radio",Posizione=99, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Tipo serratura",Posizione=100, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Blocca impulsi in apertura",Posizione=101, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Blocca impulsi in TCA",Posizione=102, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="TCA attivo",Posizione=103, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Colpo ariete in apertura",Posizione=104, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="2 passi",Posizione=105, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Preallarme",Posizione=106, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Mantenimento blocco",Posizione=107, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Uomo presente",Posizione=108, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Calcolo tempi",Posizione=109, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Preriscaldamento",Posizione=110, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="3 passi",Posizione=111, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Chiusura rapida",Posizione=112, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Blocca impulsi in chiusura",Posizione=113, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Luce di Zona/Cortesia",Posizione=114, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Orologio su pedonale",Posizione=115, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Allarme cancello aperto/Luce scale",Posizione=116, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="1 Motore attivo",Posizione=117, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Fotocellula esclusa in apertura",Posizione=118, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Uscita segnalazione",Posizione=119, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Frenatura",Posizione=120, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Rallentamento",Posizione=121, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Colpo ariete in chiusura",Posizione=122, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="2° funzione costa",Posizione=123, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="2° funzione lampeggiante",Posizione=124, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Inversione logica motori ",Posizione=125, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="2° funzione pedonale",Posizione=126, Tipo=TipoParametroLogica.Switch});
            list.Add(new ParametroLogica{Nome="Antipanico",Posizione=127, Tipo=TipoParametroLogica.Switch});
            // Runs once over the finished list, so each entry, wherever it was added above, gets
            // the same mapping type and a derived IsOnOff.
            foreach (var par in list)
            {
                par.TipoMappatura = tipo;
                // IsOnOff is true exactly when Tipo is Switch. For example, Test costa at 94 gets
                // true, while TCA at 20 sets no Tipo and gets false unless the Tipo default is
                // Switch.
                par.IsOnOff = par.Tipo == TipoParametroLogica.Switch;
            }
            // The result is typed as IEnumerable but is the same List instance built and stamped
            // above.
            return list;
        }
    }
}
