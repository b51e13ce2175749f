using System;
using System.Net.NetworkInformation;
using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Ubase.Utility
{
    public class ErroreManager
    {
        /// <summary>
        /// Permette di inserire l'errore assegnato e di stamparlo da qualche parte
        /// </summary>
        public static Action<Exception> ErroreAvvenuto { get; set; }
        public static Action ClearErrori { get; set; }
        public static void Errore(string ex)
        {
            Errore(new Exception(ex));
        }
        /// <summary>
        /// Blocks the calling thread for one second on every error, even when no handler is set.
        /// </summary>
        public static void Errore(Exception ex)
        {
            if (ErroreAvvenuto != null)
                ErroreAvvenuto(ex);
            //Pausa per attendere la stampa dell'errore
            System.Threading.Thread.Sleep(1000);
        }
        public static void Clear()
        {
            if (ClearErrori != null)
                ClearErrori();
        }
        
    }
}
