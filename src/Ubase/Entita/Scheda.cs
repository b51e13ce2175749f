/*
 * Models a board in an installation: its EEPROM text, capacity and schema, an optional central
 * unit and receiver, owner data and runtime flags. Members marked XmlIgnore, including the
 * Impianto back reference and both EEPROM strings, are left out when XmlSerializer writes the
 * object, so a deserialized board has no Impianto until one is assigned. Setting IsAccesa pushes
 * the state down to the central unit and receiver, and setting IsSelezionato clears the flag on
 * the installation's boards with a different ID.
 */
using System;
using System.Linq;

namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    public class Scheda : OggettoBase
    {
        private bool isLetta;
        private bool isAccesa;
        private bool isSelezionato;
        /// <summary>
        /// Defaults to 2048 until CapacitaEeprom is set; nothing here bounds the value.
        /// </summary>
        private int capacitaEeprom = 2048;
        /// <summary>
        /// Starts as an empty schema, so Schema is not null unless null is assigned.
        /// </summary>
        private EEpromSchema schema = new EEpromSchema();

        public Scheda()
        {
        }

        public Scheda(Impianto i)
        {
            this.Impianto = i;
        }

        /// <summary>
        /// Builds the label as IDEsteso plus the central unit text, then the receiver text; the " |
        /// " separator is added only when both exist. With a numeric ID 5, central "C" and receiver
        /// "R" the result is "[005] C | R"; with neither it is "[005] ".
        /// </summary>
        public override string ToString()
        {
            string testo = IDEsteso;

            if (this.Centrale != null)
                testo += this.Centrale.ToString();

            if (this.Ricevente != null)
            {
                if (this.Centrale != null)
                    testo += " | ";

                testo += this.Ricevente.ToString();
            }
            return testo;
        }

        public string IDEsteso
        {
            get
            {
                // The 000 format pads a numeric ID to at least three digits: 7 gives "[007] ",
                // 1234 gives "[1234] ". The trailing space separates it from the text ToString
                // appends.
                return string.Format("[{0:000}] ", this.ID);
            }
        }

        public override string Descrizione
        {
            get
            {
                return this.ToString();
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string Eeprom { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public string EepromBefore { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public TipoScheda TipoAutomazione { get; set; }

        public Centrale Centrale { get; set; }
        public Ricevente Ricevente { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public Impianto Impianto { get; set; }

        public int CapacitaEeprom
        {
            get
            {
                return this.capacitaEeprom;
            }
            set
            {
                this.capacitaEeprom = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Proprietario { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public string Telefono { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public bool IsLetta
        {
            // True when the flag is set, or when SysUltimaLettura is a real time less than 15
            // seconds ago: a read 10 s ago gives true, 20 s ago false. DateTime.MinValue means
            // never read. The time-based result is computed on each get and does not set the flag.
            get
            {
                if (!this.isLetta)
                {
                    if (this.SysUltimaLettura != DateTime.MinValue)
                    {
                        return (DateTime.Now - this.SysUltimaLettura).TotalSeconds < 15;
                    }
                    return false;
                }
                return this.isLetta;
            }
            set
            {
                this.isLetta = value;
            }
        }

        public EEpromSchema Schema
        {
            get
            {
                return this.schema;
            }
            set
            {
                this.schema = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool IsAccesa
        {
            get
            {
                return this.isAccesa;
            }
            set
            {
                // The value is copied to whichever of receiver and central unit exist before
                // RaiseChanged is called, so both are already updated when it runs.
                this.isAccesa = value;
                if (this.Ricevente != null)
                {
                    this.Ricevente.IsAccesa = this.isAccesa;
                }
                if (this.Centrale != null)
                {
                    this.Centrale.IsAccesa = this.isAccesa;
                }
                this.RaiseChanged("IsAccesa");
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public TipoMappatura TipoMappatura { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public bool IsSelezionato
        {
            get
            {
                return this.isSelezionato;
            }
            set
            {
                this.isSelezionato = value;
                // Deselecting, or a board with no installation, only changes its own flag.
                if (value && this.Impianto != null)
                {
                    // Writes the other boards' backing field directly rather than their setter, so
                    // clearing them starts no further loop; boards whose ID equals this one keep
                    // their flag.
                    foreach (var item in (from x in this.Impianto.Schede
                                          where x.ID != this.ID
                                          select x))
                    {
                        item.isSelezionato = false;
                    }
                }
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool NonAggiornareDataModifica { get; set; }
    }
}
