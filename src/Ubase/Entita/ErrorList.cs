/*
 * Collects error records in one process-wide list that any code can add to, query and clear.
 */
using System.Collections.Generic;

namespace TELVIDEX.Ubase.Entita
{
    public class ErrorList
    {       
        public static ErrorList Instance
        {
            get { return Nested.instance; }
        }

        public List<ErrorWrapper> ListaErrori { get; private set; }

        public void ClearErrors()
        {
            ListaErrori.Clear();
        }

        public void AddError(ErrorWrapper error)
        {
            ListaErrori.Add(error);
        }

        public bool AreThereErrors()
        {
            return ListaErrori.Count > 0;
        }       

        /// <summary>
        /// The runtime runs this static constructor once, on first use of Instance, so every caller
        /// gets the same ErrorList.
        /// </summary>
        private class Nested
        {
            internal static readonly ErrorList instance;

            static Nested()
            {
                instance = new ErrorList();
            }
        }

        /// <summary>
        /// The constructor is private, so the only instance is the one Nested creates, and its list
        /// starts empty.
        /// </summary>
        private ErrorList()
        {
            this.ListaErrori = new List<ErrorWrapper>();
        }

    }

    public class ErrorWrapper
    {
        public string Metodo { get; set; }
        public string Classe { get; set; }
        public string Errore { get; set; }
    }
}
