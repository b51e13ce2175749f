/*
 * Part of EEpromParser that returns the standard parameters for a mapping type and extends
 * parameter names in place. Names are extended based on which members of a four-entry group hold a
 * set value.
 */
using System;
using System.Collections.Generic;
using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Ubase.IConnector
{
    public partial class EEpromParser
    {
        IEnumerable<ParametroLogica> GetParametriStandard(string eeprom, TipoMappatura tipo)
        {
            // The eeprom text is ignored, so the result depends only on the mapping type.
            return GetParametriStandard(tipo);
        }
        
        private void FixDescrizioni(IList<ParametroLogica> pars)
        {
            for (int i = 0; i < pars.Count; i++)
            {
                // Each listed position opens a group of four, and the next three entries are read
                // by index. This requires at least three entries after it in the list.
                if (pars[i].Posizione == 0 ||pars[i].Posizione == 11||pars[i].Posizione == 32||pars[i].Posizione == 36||
                    pars[i].Posizione == 48 || pars[i].Posizione == 52 || pars[i].Posizione == 64 || pars[i].Posizione == 68)
                {
                    // A slot counts as unset when its value is the text "FFFF" or equals 255. The
                    // fourth slot is tested first, so a full group gets all four suffixes.
                    if (Convert.ToString(pars[i + 3].Valore) != "FFFF" && Convert.ToInt32(pars[i + 3].Valore) != 255)
                    {
                        pars[i].Nome += " apertura motore 1";
                        pars[i + 1].Nome += " apertura motore 2";
                        pars[i + 2].Nome += " chiusura motore 1";
                        pars[i + 3].Nome += " chiusura motore 2";
                    }
                    else if (Convert.ToString(pars[i + 2].Valore) != "FFFF" && Convert.ToInt32(pars[i + 2].Valore) != 255)
                    {
                        // For example, if the fourth slot is 255 and the third is 10, the first
                        // entry gets " apertura" and the third gets " chiusura".
                        pars[i].Nome += " apertura";
                        pars[i + 2].Nome += " chiusura";
                    }
                    else if (Convert.ToString(pars[i + 1].Valore) != "FFFF" && Convert.ToInt32(pars[i + 1].Valore) != 255)
                    {
                        // This branch is reached only when the last two slots are unset.
                        pars[i].Nome += " motore 1";
                        pars[i + 1].Nome += " motore 2";
                    }
                }
            }
        }
    }
}
