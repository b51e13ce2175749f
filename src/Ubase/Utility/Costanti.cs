using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Ubase.Utility
{
    /// <summary>
    /// Process-wide settings held in statics.
    /// </summary>
    public class Costanti
    {
        public static string NomeApplicazione { get; set; }
        public static int maxOreSenza { get; set; }
        /// <summary>
        /// Costruzione per passaggio dati socket
        /// </summary>
        public static int Tentativi = 4;

        /// <summary>
        /// Socket messages are framed between '[' and ']'.
        /// </summary>
        public static char SocketInizio
        {
            get
            {
                return '[';
            }
        }
        public static char SocketTerminatore
        {
            get
            {
                return ']';
            }
        }
        public static string NomeProcessoSocket { get; set; }
        public static string Versione { get; set; }
        /// <summary>
        /// Imposta la modalità di stampa con la tabella dell'uniser per alcuni impianti in particolare
        /// </summary>
        public static bool TabellaUniser { get; set; }
        /// <summary>
        /// Aumenta il numero di informazioni da stampare e visualizzare
        /// </summary>
        public static bool DebugMode { get; set; }
        /// <summary>
        /// Imposta se la versione è in beta e collegata al centro di stampa beta o meno
        /// </summary>
        public static bool BetaReleased { get; set; }
    }
}
