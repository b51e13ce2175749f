/*
 * Holds one output's type and the remote button bound to it, storing both without further logic.
 */
using System;

namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    public class Uscita : OggettoBase
    {
        public TipoTasto TastoAssociato
        {
            get;
            set;
        }

        public TipoUscita Tipologia
        {
            get;
            set;
        }

        public Uscita()
        {
        }
    }
}
