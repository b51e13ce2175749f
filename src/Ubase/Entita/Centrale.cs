using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    public class Centrale : OggettoBase
    {
        private bool isAccesa = false;

        public Centrale()
        {

        }

        public Centrale(Scheda s)
        {
            this.Scheda = s;
        }

        public override string ToString()
        {           
            // Falls back to the base description when there is no name; the version is always
            // appended, even when it is null.
            return (string.IsNullOrEmpty(Nome) ? base.Descrizione : Nome) + " " + Versione;
        }

        [XmlAttribute]
        public override string Descrizione
        {
            get
            {                
                // An empty description is replaced by ToString(), which never reads this property,
                // so there is no recursion.
                if (string.IsNullOrEmpty(base.Descrizione))
                {
                    return ToString();
                }
                return base.Descrizione;
            }
            set
            {                
                base.Descrizione = value;                
            }
        }

        [XmlAttribute]
        public string SerialNumber { get; set; }

        [XmlAttribute]
        public DateTime DataManutenzione { get; set; }
        [XmlAttribute]
        public DateTime DataManutenzioneProssima { get; set; }
        /// <summary>
        /// numero di gg che mancano alla prossima manutenzione
        /// </summary>
        public int DataManutenzioneGiorni
        {
            get
            {
                // Compares dates only, so the time of day is ignored; the result is negative once
                // the next maintenance date has passed.
                return (DataManutenzioneProssima.Date - DateTime.Now.Date).Days;
            }
        }

        [XmlAttribute]
        public int Manovre { get; set; }
        [XmlAttribute]
        public int ManovreAllaUltimaManutenzione { get; set; }

        [XmlAttribute]
        public string Versione { get; set; }

        public List<ParametroLogica> ParametriLogiche { get; set; }
        public List<Allarme> Allarmi { get; set; }

        [XmlIgnore]
        public Scheda Scheda { get; set; }

        [XmlAttribute]
        public string ParametriLimiti { get; set; }
        [XmlAttribute]
        public int MotoriCollegati { get; set; }

        /// <summary>
        /// proprietà per contenere il contenuto dell'eeprom che mi immagazzino figo
        /// non deve essere salvato su xml, xli
        /// </summary>
        [XmlIgnore]
        public string EEpromParziale { get; set; }

        /// <summary>
        /// uso void scheda per dire se è connessa e durante il processo di ricognizione
        /// uso questo per dire se effettivamente fa parte della rete in questo momento e se
        /// tentare o  meno una connessione
        /// </summary>
        [XmlIgnore]
        public bool IsAccesa
        {
            get { return isAccesa; }
            set { isAccesa = value; RaiseChanged("IsAccesa"); }
        }

        [XmlIgnore]
        public int ManovreDallaUltimaManutenzione
        {
            get
            {
                int manovre = Manovre - ManovreAllaUltimaManutenzione;

                // On Ultra boards the stored counter is already the count since the last
                // maintenance, so no subtraction is done. Scheda must be set, otherwise this
                // throws.
                if (Scheda.TipoMappatura == TipoMappatura.Ultra)
                {
                    manovre = ManovreAllaUltimaManutenzione;
                }

                // Clamped to zero, so a counter that was reset or reads lower shows 0 rather than
                // a negative count.
                if (manovre < 0)
                {
                    return 0;
                }

                return manovre;
            }
        }
    }

}
