/*
 * Builds the list of logic parameters for one EEPROM layout, chosen by the mapping type passed in.
 * For the programmer and 2010 layouts, it fills in a fixed table of entries, each with a display
 * name, a byte position inside the parameter block, a starting Valore and an enum key. It then
 * turns each position into an absolute EEPROM location as offset + 0x0700 + position, and marks
 * positions 0x50 to 0x7F as Pulsantiere. The 2011 layout uses its own table, sets each entry's
 * Tipo directly, and places entries at offset + 0x300 + position. Any other mapping type gets an
 * empty list.
 */
using System;
using System.Collections.Generic;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;

namespace TELVIDEX.Ubase.IConnector {
    public partial class EEpromParser {
        /// <summary>
        /// Builds a new list on every call, so callers never share ParametroLogica objects between
        /// calls. The offset is the base address of the parameter area. Each layout adds its own
        /// constant to it: 0x0700 for the 2010 layout and 0x300 for 2011. Valore is only a starting
        /// value set here, since nothing in this method reads EEPROM bytes. Entries are added in
        /// table order, and that order does not always match byte order. Locazione is worked out
        /// from Posizione, not from the list index, so reordering the Add calls does not move any
        /// parameter.
        /// </summary>
        private IList<ParametroLogica> GetParametri2010(int offset, TipoMappatura tipo) {
            // Created before the switch so that a mapping type that matches no case still returns
            // an empty list rather than null.
            IList<ParametroLogica> parametri = new List<ParametroLogica>();

            // Only Programmatore, Centrale2010 and Centrale2011 are handled. Any other
            // TipoMappatura skips every case and returns the list empty.
            switch (tipo) {
                // Programmatore falls through to the Centrale2010 table, so both get the same
                // positions. The loop at the end still stamps every entry as Centrale2010.
                case TipoMappatura.Programmatore:
                case TipoMappatura.Centrale2010:
                    // The four working-time fields use two bytes each at positions 0, 2, 4 and 6.
                    // That is why the next single-byte field starts at 8. A width change here
                    // would overlap the following positions unless they move too.
                    parametri.Add(new ParametroLogica { Nome = "Tempo lavoro", Posizione = 0, Valore = 60, NumeroBytes = 2, NomeUnivoco = TipoParametroNome.TempoLavoro });
                    parametri.Add(new ParametroLogica { Nome = "Tempo lavoro", Posizione = 2, Valore = 60, NumeroBytes = 2, NomeUnivoco = TipoParametroNome.TempoLavoroAP });
                    parametri.Add(new ParametroLogica { Nome = "Tempo lavoro", Posizione = 4, Valore = 60, NumeroBytes = 2, NomeUnivoco = TipoParametroNome.TempoLavoroCH });
                    parametri.Add(new ParametroLogica { Nome = "Tempo lavoro", Posizione = 6, Valore = 60, NumeroBytes = 2, NomeUnivoco = TipoParametroNome.TempoLavoroTCA });
                    // Entries that do not set NumeroBytes keep whatever value the ParametroLogica
                    // initializer gives. Positions 8 to 14 are read as consecutive one-byte
                    // fields.
                    parametri.Add(new ParametroLogica { Nome = "Tempo apertura parziale", Posizione = 8, Valore = 0, NomeUnivoco = TipoParametroNome.AperturaParziale });
                    parametri.Add(new ParametroLogica { Nome = "Tempo sfasamento apertura", Posizione = 9, Valore = 0, NomeUnivoco = TipoParametroNome.TempoSfasamentoApertura });
                    parametri.Add(new ParametroLogica { Nome = "Tempo sfasamento chiusura", Posizione = 10, Valore = 0, NomeUnivoco = TipoParametroNome.TempoSfasamentoChiusura });
                    // The four slowdown times sit at consecutive positions 11 to 14, one per
                    // variant: AP, CH, TCA-AP and TCA-CH.
                    parametri.Add(new ParametroLogica { Nome = "Tempo rallentamento", Posizione = 11, Valore = 0, NomeUnivoco = TipoParametroNome.TempoRallentamentoAP });
                    parametri.Add(new ParametroLogica { Nome = "Tempo rallentamento", Posizione = 12, Valore = 0, NomeUnivoco = TipoParametroNome.TempoRallentamentoCH });
                    parametri.Add(new ParametroLogica { Nome = "Tempo rallentamento", Posizione = 13, Valore = 0, NomeUnivoco = TipoParametroNome.TempoRallentamentoTCAAP });
                    parametri.Add(new ParametroLogica { Nome = "Tempo rallentamento", Posizione = 14, Valore = 0, NomeUnivoco = TipoParametroNome.TempoRallentamentoTCACH });
                    // Position 15 has no entry, so the table jumps from 14 to 16.
                    parametri.Add(new ParametroLogica { Nome = "TCA", Posizione = 16, Valore = 0, NomeUnivoco = TipoParametroNome.TempoTCA });
                    parametri.Add(new ParametroLogica { Nome = "Tempo sgombero", Posizione = 17, Valore = 0, NomeUnivoco = TipoParametroNome.TempoSgombero });
                    parametri.Add(new ParametroLogica { Nome = "Tempo spunto", Posizione = 18, Valore = 0, NomeUnivoco = TipoParametroNome.TempoSpunto });
                    parametri.Add(new ParametroLogica { Nome = "Tempo allarme", Posizione = 19, Valore = 0, NomeUnivoco = TipoParametroNome.TempoAllarme });
                    // Positions 20, 22, 24, 26 and 28 are two-byte fields. The Nome text shows the
                    // byte position, while the NomeUnivoco suffix counts entries (Carattere20 to
                    // Carattere24), so "Char 22" is keyed as Carattere21.
                    parametri.Add(new ParametroLogica { Nome = "Char 20", Posizione = 20, Valore = 0, NumeroBytes = 2, NomeUnivoco = TipoParametroNome.Carattere20 });
                    parametri.Add(new ParametroLogica { Nome = "Char 22", Posizione = 22, Valore = 0, NumeroBytes = 2, NomeUnivoco = TipoParametroNome.Carattere21 });
                    parametri.Add(new ParametroLogica { Nome = "Char 24", Posizione = 24, Valore = 0, NumeroBytes = 2, NomeUnivoco = TipoParametroNome.Carattere22 });
                    parametri.Add(new ParametroLogica { Nome = "Char 26", Posizione = 26, Valore = 0, NumeroBytes = 2, NomeUnivoco = TipoParametroNome.Carattere23 });
                    parametri.Add(new ParametroLogica { Nome = "Char 28", Posizione = 28, Valore = 0, NumeroBytes = 2, NomeUnivoco = TipoParametroNome.Carattere24 });
                    // Position 30 is single-byte and 31 has no entry, so the next group starts on
                    // the 32 boundary.
                    parametri.Add(new ParametroLogica { Nome = "Char 30", Posizione = 30, Valore = 0, NomeUnivoco = TipoParametroNome.Carattere25 });
                    // Slowdown distances occupy 32 to 35, in the same AP, CH, TCA-AP, TCA-CH order
                    // as the slowdown times at 11 to 14.
                    parametri.Add(new ParametroLogica { Nome = "Spazio rallentamento", Posizione = 32, Valore = 0, NomeUnivoco = TipoParametroNome.SpazioRallentamentoAP });
                    parametri.Add(new ParametroLogica { Nome = "Spazio rallentamento", Posizione = 33, Valore = 0, NomeUnivoco = TipoParametroNome.SpazioRallentamentoCH });
                    parametri.Add(new ParametroLogica { Nome = "Spazio rallentamento", Posizione = 34, Valore = 0, NomeUnivoco = TipoParametroNome.SpazioRallentamentoTCAAP });
                    parametri.Add(new ParametroLogica { Nome = "Spazio rallentamento", Posizione = 35, Valore = 0, NomeUnivoco = TipoParametroNome.SpazioRallentamentoTCACH });
                    // Deceleration distances occupy 36 to 39 and alternate opening and closing for
                    // AP, then for CH.
                    parametri.Add(new ParametroLogica { Nome = "Spazio decel", Posizione = 36, Valore = 0, NomeUnivoco = TipoParametroNome.SpazioDecelAperturaAP });
                    parametri.Add(new ParametroLogica { Nome = "Spazio decel", Posizione = 37, Valore = 0, NomeUnivoco = TipoParametroNome.SpazioDecelChiusuraAP });
                    parametri.Add(new ParametroLogica { Nome = "Spazio decel", Posizione = 38, Valore = 0, NomeUnivoco = TipoParametroNome.SpazioDecelAperturaCH });
                    parametri.Add(new ParametroLogica { Nome = "Spazio decel", Posizione = 39, Valore = 0, NomeUnivoco = TipoParametroNome.SpazioDecelChiusuraCH });
                    // The partial-opening distance at 40 is followed by six one-byte entries at 41
                    // to 46. Position 47 has no entry.
                    parametri.Add(new ParametroLogica { Nome = "Spazio apertura parziale", Posizione = 40, Valore = 0, NomeUnivoco = TipoParametroNome.SpazioAperturaParziale });
                    parametri.Add(new ParametroLogica { Nome = "char perc 41", Posizione = 41, Valore = 0, NomeUnivoco = TipoParametroNome.CarattereP41 });
                    parametri.Add(new ParametroLogica { Nome = "char perc 42", Posizione = 42, Valore = 0, NomeUnivoco = TipoParametroNome.CarattereP42 });
                    parametri.Add(new ParametroLogica { Nome = "char perc 43", Posizione = 43, Valore = 0, NomeUnivoco = TipoParametroNome.CarattereP43 });
                    parametri.Add(new ParametroLogica { Nome = "char perc 44", Posizione = 44, Valore = 0, NomeUnivoco = TipoParametroNome.CarattereP44 });
                    parametri.Add(new ParametroLogica { Nome = "char perc 45", Posizione = 45, Valore = 0, NomeUnivoco = TipoParametroNome.CarattereP45 });
                    parametri.Add(new ParametroLogica { Nome = "char perc 46", Posizione = 46, Valore = 0, NomeUnivoco = TipoParametroNome.CarattereP46 });
                    // Motor force values run from 48 to 55: four plain force bytes, then four
                    // slowdown-force bytes, each group ordered AP1, AP2, CH1, CH2.
                    parametri.Add(new ParametroLogica { Nome = "Forza", Posizione = 48, Valore = 0, NomeUnivoco = TipoParametroNome.ForzaMotoreAP1 });
                    parametri.Add(new ParametroLogica { Nome = "Forza", Posizione = 49, Valore = 0, NomeUnivoco = TipoParametroNome.ForzaMotoreAP2 });
                    parametri.Add(new ParametroLogica { Nome = "Forza", Posizione = 50, Valore = 0, NomeUnivoco = TipoParametroNome.ForzaMotoreCH1 });
                    parametri.Add(new ParametroLogica { Nome = "Forza", Posizione = 51, Valore = 0, NomeUnivoco = TipoParametroNome.ForzaMotoreCH2 });
                    parametri.Add(new ParametroLogica { Nome = "Forza rall", Posizione = 52, Valore = 0, NomeUnivoco = TipoParametroNome.ForzaMotoreRallAP1 });
                    parametri.Add(new ParametroLogica { Nome = "Forza rall", Posizione = 53, Valore = 0, NomeUnivoco = TipoParametroNome.ForzaMotoreRallAP2 });
                    parametri.Add(new ParametroLogica { Nome = "Forza rall", Posizione = 54, Valore = 0, NomeUnivoco = TipoParametroNome.ForzaMotoreRallCH1 });
                    parametri.Add(new ParametroLogica { Nome = "Forza rall", Posizione = 55, Valore = 0, NomeUnivoco = TipoParametroNome.ForzaMotoreRallCH2 });
                    // Positions 56 and 57 are the two braking entries. Position 58, which follows,
                    // starts at 30 instead of 0.
                    parametri.Add(new ParametroLogica { Nome = "Frenatura", Posizione = 56, Valore = 0, NomeUnivoco = TipoParametroNome.FrenaturaAttiva });
                    parametri.Add(new ParametroLogica { Nome = "Frenatura emergenza", Posizione = 57, Valore = 0, NomeUnivoco = TipoParametroNome.FrenaturaAttivaEmergenza });
                    parametri.Add(new ParametroLogica { Nome = "Preriscaldo motore", Posizione = 58, Valore = 30, NomeUnivoco = TipoParametroNome.PreriscaldoMotore });
                    // Positions 59 to 61 carry generic keys named after their position.
                    parametri.Add(new ParametroLogica { Nome = "Parametro 59", Posizione = 59, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica59 });
                    parametri.Add(new ParametroLogica { Nome = "Parametro 60", Posizione = 60, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica60 });
                    parametri.Add(new ParametroLogica { Nome = "Parametro 61", Posizione = 61, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica61 });
                    // This entry sits alone at 62, and 63 has no entry.
                    parametri.Add(new ParametroLogica { Nome = "Manutenzione", Posizione = 62, Valore = 0, NomeUnivoco = TipoParametroNome.PosizionamentoAP });
                    // Working speeds at 64 to 67 are ordered CH1, CH2, AP1, AP2, which is the
                    // reverse of the force block's AP-first order. The slowdown speeds at 68 to 71
                    // follow the same CH-first order.
                    parametri.Add(new ParametroLogica { Nome = "Velocita", Posizione = 64, Valore = 0, NomeUnivoco = TipoParametroNome.VelocitaLavoroCH1 });
                    parametri.Add(new ParametroLogica { Nome = "Velocita", Posizione = 65, Valore = 0, NomeUnivoco = TipoParametroNome.VelocitaLavoroCH2 });
                    parametri.Add(new ParametroLogica { Nome = "Velocita", Posizione = 66, Valore = 0, NomeUnivoco = TipoParametroNome.VelocitaLavoroAP1 });
                    parametri.Add(new ParametroLogica { Nome = "Velocita", Posizione = 67, Valore = 0, NomeUnivoco = TipoParametroNome.VelocitaLavoroAP2 });
                    parametri.Add(new ParametroLogica { Nome = "Velocita rallentamento", Posizione = 68, Valore = 0, NomeUnivoco = TipoParametroNome.VelocitaRallentamentoCH1 });
                    parametri.Add(new ParametroLogica { Nome = "Velocita rallentamento", Posizione = 69, Valore = 0, NomeUnivoco = TipoParametroNome.VelocitaRallentamentoCH2 });
                    parametri.Add(new ParametroLogica { Nome = "Velocita rallentamento", Posizione = 70, Valore = 0, NomeUnivoco = TipoParametroNome.VelocitaRallentamentoAP1 });
                    parametri.Add(new ParametroLogica { Nome = "Velocita rallentamento", Posizione = 71, Valore = 0, NomeUnivoco = TipoParametroNome.VelocitaRallentamentoAP2});
                    // Positions 72 to 78 map to ParametroLogica0 to ParametroLogica6. Position 79
                    // has no entry, and ParametroLogica7 appears later at 83.
                    parametri.Add(new ParametroLogica { Nome = "Logic 72", Posizione = 72, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica0 });
                    parametri.Add(new ParametroLogica { Nome = "Logic 73", Posizione = 73, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica1 });
                    parametri.Add(new ParametroLogica { Nome = "Logic 74", Posizione = 74, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica2 });
                    parametri.Add(new ParametroLogica { Nome = "Logica 75", Posizione = 75, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica3 });
                    parametri.Add(new ParametroLogica { Nome = "Logic 76", Posizione = 76, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica4 });
                    parametri.Add(new ParametroLogica { Nome = "Logic 77", Posizione = 77, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica5 });
                    parametri.Add(new ParametroLogica { Nome = "Logic 78", Posizione = 78, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica6 });
                    // Position 80 is 0x50, the first position the final loop marks as Pulsantiere.
                    // Every entry from here to Lingua at 126 gets that Tipo.
                    parametri.Add(new ParametroLogica { Nome = "TCA attivo", Posizione = 80, Valore = 0, NomeUnivoco = TipoParametroNome.IngressoTCAAbilitato });
                    parametri.Add(new ParametroLogica { Nome = "Chiusura rapida", Posizione = 81, Valore = 0, NomeUnivoco = TipoParametroNome.ChiusuraRapida });
                    parametri.Add(new ParametroLogica { Nome = "Mov.passo-passo", Posizione = 82, Valore = 0, NomeUnivoco = TipoParametroNome.ComandoUomoPresente });
                    parametri.Add(new ParametroLogica { Nome = "Logic 83", Posizione = 83, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLogica7 });
                    parametri.Add(new ParametroLogica { Nome = "Preallarme", Posizione = 84, Valore = 0, NomeUnivoco = TipoParametroNome.Preallarme });
                    // Pericolosita is set to Alta only on selected entries. All other entries keep
                    // the value from the ParametroLogica initializer.
                    parametri.Add(new ParametroLogica { Nome = "Uomo presente", Posizione = 85, Valore = 0, NomeUnivoco = TipoParametroNome.UomoPresente, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Blocca impulsi apertura", Posizione = 86, Valore = 0, NomeUnivoco = TipoParametroNome.RitardoNuovoApreChiudi });
                    parametri.Add(new ParametroLogica { Nome = "Blocca impulsi TCA", Posizione = 87, Valore = 0, NomeUnivoco = TipoParametroNome.RitardoNuovoCHApro });
                    parametri.Add(new ParametroLogica { Nome = "Blocca impulsi chiusura", Posizione = 88, Valore = 0, NomeUnivoco = TipoParametroNome.RitardoNuovoApriCh });
                    parametri.Add(new ParametroLogica { Nome = "Colpo ariete apertura", Posizione = 89, Valore = 0, NomeUnivoco = TipoParametroNome.ColpoAriete });
                    parametri.Add(new ParametroLogica { Nome = "Colpo ariete chiusura", Posizione = 90, Valore = 0, NomeUnivoco = TipoParametroNome.ManterienimentoAlCHiusura });
                    parametri.Add(new ParametroLogica { Nome = "Mantenimento blocco", Posizione = 91, Valore = 0, NomeUnivoco = TipoParametroNome.MantenimentoBlocco });
                    parametri.Add(new ParametroLogica { Nome = "Pressione CH", Posizione = 92, Valore = 0, NomeUnivoco = TipoParametroNome.PressioneCH });
                    parametri.Add(new ParametroLogica { Nome = "Calcolo tempi", Posizione = 93, Valore = 0, NomeUnivoco = TipoParametroNome.CalcoloTempi });
                    // The entry at 94 is flagged Alta. Position 95 has no entry.
                    parametri.Add(new ParametroLogica { Nome = "Ice", Posizione = 94, Valore = 0, NomeUnivoco = TipoParametroNome.LogicaMarcaICE, Pericolosita= TipoParametroPericolisita.Alta });
                    // Motor count and motor type are adjacent at 96 and 97. Only the motor type is
                    // flagged Alta.
                    parametri.Add(new ParametroLogica { Nome = "Motori attivi", Posizione = 96, Valore = 0, NomeUnivoco = TipoParametroNome.NumeroMotoriAttivi });
                    parametri.Add(new ParametroLogica { Nome = "Tipo motori", Posizione = 97, Valore = 0, NomeUnivoco = TipoParametroNome.TipoMotore, Pericolosita = TipoParametroPericolisita.Alta });
                    // Positions 98 and 99 are two separate inversion flags, keyed
                    // InvertiAperturaChiusura and LogicaInvertitaAPCH.
                    parametri.Add(new ParametroLogica { Nome = "Inv.log.M1-M2", Posizione = 98, Valore = 0, NomeUnivoco = TipoParametroNome.InvertiAperturaChiusura });
                    parametri.Add(new ParametroLogica { Nome = "Inv.log.AP-CH", Posizione = 99, Valore = 0, NomeUnivoco = TipoParametroNome.LogicaInvertitaAPCH });
                    // The six safety input configurations take consecutive bytes 100 to 105, and
                    // each one is flagged Alta.
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.SAFE1", Posizione = 100, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoSAFE1, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.SAFE2", Posizione = 101, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoSAFE2, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.SAFE3", Posizione = 102, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoSAFE3, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.SAFE4", Posizione = 103, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoSAFE4, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.SAFE5", Posizione = 104, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoSAFE5, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.SAFE6", Posizione = 105, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoSAFE6, Pericolosita = TipoParametroPericolisita.Alta });
                    // The four auxiliary outputs take 106 to 109. Their display names run AUX0,
                    // AUX3, AUX2, AUX1, while their keys run Aux1 to Aux4. For example, position
                    // 107 is shown as AUX3 but keyed as Aux2.
                    parametri.Add(new ParametroLogica { Nome = "Conf.uscita AUX0", Posizione = 106, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneUscitaAux1, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.uscita AUX3", Posizione = 107, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneUscitaAux2, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.uscita AUX2", Posizione = 108, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneUscitaAux3, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.uscita AUX1", Posizione = 109, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneUscitaAux4, Pericolosita = TipoParametroPericolisita.Alta });
                    // Position 110 is the lock configuration, and 111 has no entry.
                    parametri.Add(new ParametroLogica { Nome = "Conf.serratura", Posizione = 110, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneSerratura });
                    parametri.Add(new ParametroLogica { Nome = "Prelamp semaforo", Posizione = 112, Valore = 0, NomeUnivoco = TipoParametroNome.PrelampeggioSemaforo });
                    // Positions 112 to 117 are single-byte settings, ending with the address keyed
                    // IndirizzoFDBus.
                    parametri.Add(new ParametroLogica { Nome = "Semaforo rosso fix", Posizione = 113, Valore = 0, NomeUnivoco = TipoParametroNome.SemaforoRosso });
                    parametri.Add(new ParametroLogica { Nome = "Codice fisso", Posizione = 114, Valore = 0, NomeUnivoco = TipoParametroNome.CodiceFisso });
                    parametri.Add(new ParametroLogica { Nome = "Apprend.radio", Posizione = 115, Valore = 0, NomeUnivoco = TipoParametroNome.ApprendimentoTX2 });
                    parametri.Add(new ParametroLogica { Nome = "Modo seriale", Posizione = 116, Valore = 0, NomeUnivoco = TipoParametroNome.ModoSeriale });
                    parametri.Add(new ParametroLogica { Nome = "Indirizzo", Posizione = 117, Valore = 0, NomeUnivoco = TipoParametroNome.IndirizzoFDBus });
                    // The two expansion output configurations sit at 118 and 119, without a danger
                    // flag.
                    parametri.Add(new ParametroLogica { Nome = "Conf.usc.EXPO1", Posizione = 118, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneUscitaExpansion1 });
                    parametri.Add(new ParametroLogica { Nome = "Conf.usc.EXPO2", Posizione = 119, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneUscitaExpansion2 });
                    // The IC1 to IC4 input configurations at 120 to 123 are flagged Alta. The
                    // expansion inputs at 124 and 125 are not flagged.
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.IC1", Posizione = 120, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoIC1, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.IC2", Posizione = 121, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoIC2, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.IC3", Posizione = 122, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoIC3, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.IC4", Posizione = 123, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoIC4, Pericolosita = TipoParametroPericolisita.Alta });
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.EXPI1", Posizione = 124, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoEXP1 });
                    parametri.Add(new ParametroLogica { Nome = "Conf.ingr.EXPI2", Posizione = 125, Valore = 0, NomeUnivoco = TipoParametroNome.ConfigurazioneIngressoEXP2 });
                    // Lingua is the only entry in this table that starts at 1. At position 126 it
                    // is still below 0x80, so it is marked Pulsantiere. Position 127 has no entry.
                    parametri.Add(new ParametroLogica { Nome = "Lingua", Posizione = 126, Valore = 1, NomeUnivoco = TipoParametroNome.Lingua });
                    // Slots are 16 bytes apart: slot 1 at 128, slot 2 at 144, slot 3 at 160. In
                    // each slot, the address type is at +0, remapping bytes at +1 to +6, the
                    // remote address at +7 and extra information at +8. The remote address is
                    // added before the remappings even though its byte comes after them.
                    parametri.Add(new ParametroLogica { Nome = "Address Type Slot1", Posizione = 128, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotAddressTypeSlot1 });
                    parametri.Add(new ParametroLogica { Nome = "Remote Address Slot1", Posizione = 135, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemoteAddressSlot1 });
                    // The six remapping entries (open, start, stop, pedestrian, close, two-channel
                    // radio) take consecutive bytes 129 to 134, right after the address type.
                    parametri.Add(new ParametroLogica { Nome = "Remapping Open Slot1", Posizione = 129, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingOpenSlot1 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Start Slot1", Posizione = 130, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingStartSlot1 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Stop Slot1", Posizione = 131, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingStopSlot1 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Pedonale Slot1", Posizione = 132, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingPedonaleSlot1 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Close Slot1", Posizione = 133, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingCloseSlot1 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping 2chradio Slot1", Posizione = 134, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemapping2chRadioSlot1 });
                    // Extra information for slot 1 is at 136, which is the slot base 128 plus 8.
                    parametri.Add(new ParametroLogica { Nome = "informazione extra Slot1", Posizione = 136, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotExtraInfoSlot1 });
                    // Slot 2 repeats slot 1's layout shifted by 16: 144 + 7 = 151 for the remote
                    // address and 144 + 8 = 152 for extra information.
                    parametri.Add(new ParametroLogica { Nome = "Address Type Slot2", Posizione = 144, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotAddressTypeSlot2 });
                    parametri.Add(new ParametroLogica { Nome = "Remote Address Slot2", Posizione = 151, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemoteAddressSlot2 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Open Slot2", Posizione = 145, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingOpenSlot2 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Start Slot2", Posizione = 146, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingStartSlot2 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Stop Slot2", Posizione = 147, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingStopSlot2 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Pedonale Slot2", Posizione = 148, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingPedonaleSlot2 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Close Slot2", Posizione = 149, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingCloseSlot2 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping 2chradio Slot2", Posizione = 150, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemapping2chRadioSlot2 });
                    parametri.Add(new ParametroLogica { Nome = "informazione extra Slot2", Posizione = 152, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotExtraInfoSlot2 });
               
                    // Slot 3 repeats the layout again from 160, giving the remote address at 167
                    // and extra information at 168.
                    parametri.Add(new ParametroLogica { Nome = "Address Type Slot3", Posizione = 160, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotAddressTypeSlot3 });
                    parametri.Add(new ParametroLogica { Nome = "Remote Address Slot3", Posizione = 167, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemoteAddressSlot3 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Open Slot3", Posizione = 161, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingOpenSlot3 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Start Slot3", Posizione = 162, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingStartSlot3 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Stop Slot3", Posizione = 163, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingStopSlot3 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Pedonale Slot3", Posizione = 164, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingPedonaleSlot3 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping Close Slot3", Posizione = 165, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemappingCloseSlot3 });
                    parametri.Add(new ParametroLogica { Nome = "Remapping 2chradio Slot3", Posizione = 166, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotRemapping2chRadioSlot3 });
                    parametri.Add(new ParametroLogica { Nome = "informazione extra Slot3", Posizione = 168, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotExtraInfoSlot3 });
                    // The four temporary outputs are added after slot 3 in the list, but they
                    // occupy bytes 137 to 140. Those bytes lie inside slot 1's 16-byte span, just
                    // after its extra-information byte at 136.
                    parametri.Add(new ParametroLogica { Nome = "Temp OutPut1", Posizione = 137, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotTemporaryOutputSlot1 });
                    parametri.Add(new ParametroLogica { Nome = "Temp OutPut2", Posizione = 138, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotTemporaryOutputSlot2 });
                    parametri.Add(new ParametroLogica { Nome = "Temp OutPut3", Posizione = 139, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotTemporaryOutputSlot3 });
                    parametri.Add(new ParametroLogica { Nome = "Temp OutPut4", Posizione = 140, Valore = 0, NomeUnivoco = TipoParametroNome.LogicslotTemporaryOutputSlot4 });

                    // Runs after every entry for the 2010 layout has been added, so each one gets
                    // a location, a type check and a mapping stamp. Example: with offset 0x1000,
                    // position 0x55 (85) gives Locazione 0x1000 + 0x700 + 0x55 = 0x1755 and
                    // becomes Pulsantiere. Position 128 gives 0x1780, and its Tipo is left as
                    // initialized.
                    for (int i = 0; i < parametri.Count; i++) {
                        var p = parametri[i];
                        // Location comes only from offset and Posizione. Two entries with the same
                        // Posizione would get the same Locazione.
                        p.Locazione = offset + 0x0700 + p.Posizione;
                        // The range is half-open: 0x50 (80) through 0x7F (127). Entries outside it
                        // are not assigned a Tipo here.
                        if ((p.Posizione >= 0x50) && (p.Posizione < 0x80)) {
                            p.Tipo = TipoParametroLogica.Pulsantiere;
                        }
                        // Overwrites the mapping type on every entry, so an entry built for
                        // Programmatore is also returned tagged Centrale2010.
                        p.TipoMappatura = TipoMappatura.Centrale2010;
                    }
                    break;
                // The 2011 layout uses a separate table with different positions and a different
                // base offset. The 2010 positions above do not apply here.
                case TipoMappatura.Centrale2011:
                    // Each 2011 entry sets Tipo itself, because the final loop here applies no
                    // position range. None sets NumeroBytes, so all keep the initializer's width.
                    parametri.Add(new ParametroLogica { Nome = "Parametro LO", Posizione = 0, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLO, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro CL", Posizione = 1, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroCL, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro FT", Posizione = 2, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroFT, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro EC", Posizione = 3, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroEC, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro ES", Posizione = 4, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroES, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro PF", Posizione = 5, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroPF, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro LB", Posizione = 6, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLB, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro TP", Posizione = 7, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroTP, Tipo = TipoParametroLogica.Generico });
                    // Position 8 has no entry, so the table jumps from 7 to 9.
                    parametri.Add(new ParametroLogica { Nome = "Parametro TL", Posizione = 9, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroTL, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro SR", Posizione = 10, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroSR, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro NT", Posizione = 11, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroNT, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro NL", Posizione = 12, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroNL, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro O2", Posizione = 13, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroO2, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro O3", Posizione = 14, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroO3, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro O4", Posizione = 15, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroO4, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro O5", Posizione = 16, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroO5, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro TE", Posizione = 17, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroTE, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro UP", Posizione = 18, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroUP, Tipo = TipoParametroLogica.Generico });
                    // From position 19 to 29, every entry is Pulsantiere. Positions 0 to 18 are
                    // Generico.
                    parametri.Add(new ParametroLogica { Nome = "Parametro AS", Posizione = 19, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroAS, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro PD", Posizione = 20, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroPD, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro P2", Posizione = 21, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroP2, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro P3", Posizione = 22, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroP3, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro P4", Posizione = 23, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroP4, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro P5", Posizione = 24, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroP5, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro RS", Posizione = 25, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroRS, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro OS", Posizione = 26, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroOS, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro CS", Posizione = 27, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroCS, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro FP", Posizione = 28, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroFP, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro FR", Posizione = 29, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroFR, Tipo = TipoParametroLogica.Pulsantiere });
                    // This reuses the NumeroMotoriAttivi key that the 2010 table places at 96. In
                    // this layout it sits at 44, marked Pulsantiere. Positions 30 to 43 have no
                    // entries.
                    parametri.Add(new ParametroLogica { Nome = "Motori attivi", Posizione = 44, Valore = 0, NomeUnivoco = TipoParametroNome.NumeroMotoriAttivi, Tipo = TipoParametroLogica.Pulsantiere });
                    // The table jumps to 184. Entries 184 to 192 are Generico.
                    parametri.Add(new ParametroLogica { Nome = "Parametro OB", Posizione = 184, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroOB, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro PO", Posizione = 185, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroPO, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro PC", Posizione = 186, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroPC, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro LD", Posizione = 187, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLD, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro BU", Posizione = 188, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroBU, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro PR", Posizione = 189, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroPR, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro FC", Posizione = 190, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroFC, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro EF", Posizione = 191, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroEF, Tipo = TipoParametroLogica.Generico });
                    parametri.Add(new ParametroLogica { Nome = "Parametro CR", Posizione = 192, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroCR, Tipo = TipoParametroLogica.Generico });
                    // Entries 193 to 203 are Pulsantiere and run without gaps to the end of this
                    // table.
                    parametri.Add(new ParametroLogica { Nome = "Parametro LT", Posizione = 193, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroLT, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro PP", Posizione = 194, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroPP, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro PE", Posizione = 195, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroPE, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro PA", Posizione = 196, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroPA, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro CP", Posizione = 197, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroCP, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro FPB", Posizione = 198, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroFPB, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro R1", Posizione = 199, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroR1, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro HT", Posizione = 200, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroHT, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro PB", Posizione = 201, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroPB, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro CO", Posizione = 202, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroCO, Tipo = TipoParametroLogica.Pulsantiere });
                    parametri.Add(new ParametroLogica { Nome = "Parametro CC", Posizione = 203, Valore = 0, NomeUnivoco = TipoParametroNome.ParametroCC, Tipo = TipoParametroLogica.Pulsantiere });
                    // The 2011 base is 0x300 instead of 0x0700. Example: with offset 0, position
                    // 203 gives 0x300 + 203 = 0x3CB, and position 0 gives 0x300.
                    for (int i = 0; i < parametri.Count; i++) {
                        var p = parametri[i];
                        p.Locazione = offset + 0x300 + p.Posizione;
                        // Stamps each entry as Centrale2011, matching the case that built it.
                        p.TipoMappatura = TipoMappatura.Centrale2011;
                    }
                    break;
            }
            // Returns the filled list for a matched layout, or the empty list created at the start
            // for any other mapping type.
            return parametri;
        }
    }
}
