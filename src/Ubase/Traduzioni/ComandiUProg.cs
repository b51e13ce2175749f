/*
 * Keeps ComandiUProg's texts as public static String auto-properties with no logic or
 * initializers: code writes a value into a slot and reads it back from anywhere in the process.
 * Because the slots are static, one assignment replaces the value for every reader at once. No
 * locking is done, but a String reference is swapped atomically, so a concurrent reader sees
 * either the old text or the new one, never a mix.
 */
using System;

namespace TELVIDEX.Ubase.Traduzioni
{
    /// <summary>
    /// The class isn't static, so new ComandiUProg() compiles, but an instance carries nothing;
    /// every read goes through the type name.
    /// </summary>
    public class ComandiUProg
    {
        public static String Titolo { get; set; }

        public static String NonTELVIDEX { get; set; }

        public static String CercaTelecomando { get; set; }

        public static String CercaDescrizione { get; set; }

        public static String TelecomandoNonTrovato { get; set; }

        public static String TelecomandoNonPosizionato { get; set; }

        public static String ErroreTasto { get; set; }

        public static String ErroreSeed { get; set; }

        public static String PremiTastoNascosto { get; set; }

        public static String RilasciaTastoNascosto { get; set; }

        public static String PremiTastoDesiderato { get; set; }

        public static String DatiRicevente { get; set; }

        public static String LeggiTelecomando { get; set; }

        public static String LeggiTelecomandoDescrizione { get; set; }

        public static String LeggiTelecomandoVeloce { get; set; }

        public static String Collega { get; set; }

        public static String TRCClonixParticolare { get; set; }

        public static String TRCIntricPersonalizzato { get; set; }

        public static String NuovoEtichetta { get; set; }

        public static String Programmazione { get; set; }

        public static String Programmazione3Tasti { get; set; }

        public static String ProgrammazioneTitolo { get; set; }

        /// <summary>
        /// ProgrammazioneErrore53, 54 and 55 are three independent slots whose digits are only part
        /// of each name: there is no lookup by number, and any other number has no matching
        /// property here.
        /// </summary>
        public static String ProgrammazioneErrore53 { get; set; }

        public static String ProgrammazioneErrore54 { get; set; }

        public static String ProgrammazioneErrore55 { get; set; }

        public static String ProgrammazioneOk { get; set; }

        public static String ProgrammazioneOkNoRipeti { get; set; }

        public static String Ricomincia { get; set; }

        public static String ConReplay { get; set; }

        public static String ReplayDi { get; set; }

        public static String TrcOk { get; set; }

        public static String ClonaMaster { get; set; }

        public static String ClonaMasterTitolo { get; set; }

        public static String ClonaMasterDescrizione { get; set; }

        public static String ClonaMasterCavo { get; set; }

        public static String ClonaMasterTelecomando { get; set; }

        public static String ClonaMasterTelecomandoDestinazione { get; set; }

        public static String ClonaMasterTelecomandoDestinazioneRadio { get; set; }

        public static String ClonaAggiunta { get; set; }

        public static String ClonaFisso { get; set; }

        public static String ClonaFissoTitolo { get; set; }

        public static String ClonaFissoDescrizione { get; set; }

        public static String ClonaFissoCavo { get; set; }

        public static String ClonaConCodice { get; set; }

        public static String ClonaConCodiceTitolo { get; set; }

        public static String ClonaConCodiceDescrizione { get; set; }

        public static String ClonaConCodiceCavo { get; set; }

        public static String ClonaConCodiceAbstract { get; set; }

        /// <summary>
        /// NuovoUprog1 to NuovoUprog4 form no array; each is set and read by its own name, and
        /// nothing ties their values or their order together.
        /// </summary>
        public static String NuovoUprog1 { get; set; }

        public static String NuovoUprog2 { get; set; }

        public static String NuovoUprog3 { get; set; }

        public static String NuovoUprog4 { get; set; }

        public static String ClonaRadio { get; set; }

        public static String NuovoCloneRadio { get; set; }

        public static String NuovoCloneFilo { get; set; }

        public static String SostituzioneRadio { get; set; }

        public static String SostituzioneFilo { get; set; }

        public static String AggiuntaCavo { get; set; }

        public static String AggiuntaRadio { get; set; }

        public static String ViaRadio { get; set; }

        public static String ViaFilo { get; set; }
    }
}
