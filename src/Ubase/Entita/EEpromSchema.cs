/*
 * Describes where each section of a board's EEPROM lies, as start and end offsets held in
 * EEpromRange objects filled by XML serialization. EEpromSchema groups the top-level sections and
 * nests the receiver and controller layouts. Each nested layout has its own whole Range plus
 * sub-ranges for individual fields. The receiver layout also carries plain integer settings such
 * as remote counts and output values.
 */
using System;
using System.Xml.Serialization;

namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    public class EEpromSchema
    {
        public EEpromRange Allarmi { get; set; }
        /// <summary>
        /// Kept as a plain int attribute here, not as an enum.
        /// </summary>
        [XmlAttribute]
        public int TipoMappatura { get; set; }
        public EEpromRange ID { get; set; }
        public EEpromRange Descrizione { get; set; }
        public EEpromRange Data { get; set; }
        public EEpromSchemaRicevente Ricevente { get; set; }
        public EEpromSchemaCentrale Centrale { get; set; }
        public EEpromRange Parametri { get; set; }
        public EEpromRange Statistiche { get; set; }
        public EEpromRange Tragitto { get; set; }
        public EEpromRange Password { get; set; }
        public EEpromRange Ingressi { get; set; }
        public EEpromRange TipoMappa { get; set; }
    }

    [Serializable]
    public class EEpromRange
    {
        /// <summary>
        /// Prints as 'Inizio - Fine', for example '16 - 48'.
        /// </summary>
        public override string ToString()
        {
            return Inizio + " - " + Fine;
        }

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create instances before setting Inizio
        /// and Fine.
        /// </summary>
        public EEpromRange()
        {

        }

        public EEpromRange(int inizio, int fine)
        {
            this.Inizio = inizio;
            this.Fine = fine;
        }

        [XmlAttribute]
        public int Inizio { get; set; }

        [XmlAttribute]
        public int Fine { get; set; }

        /// <summary>
        /// Computed as Fine minus Inizio with no added one, so a range from 16 to 48 gives 32. If
        /// Fine is below Inizio, the length is negative.
        /// </summary>
        public int Lunghezza
        {
            get { return Fine - Inizio; }
        }
    }


    [Serializable]
    public class EEpromSchemaRicevente
    {
        public EEpromRange Range { get; set; }
        public EEpromRange Codice { get; set; }
        public EEpromRange Telecomandi { get; set; }
        public EEpromRange Opzioni { get; set; }
        [XmlAttribute]
        public int TelecomandiNumero { get; set; }
        [XmlAttribute]
        public int Tipo { get; set; }
        [XmlAttribute]
        public int Uscita1 { get; set; }
        [XmlAttribute]
        public int Uscita2 { get; set; }
        [XmlAttribute]
        public int Uscita3 { get; set; }
        [XmlAttribute]
        public int Uscita4 { get; set; }
        [XmlAttribute]
        public int TelecomandiMax { get; set; }

    }

    [Serializable]
    public class EEpromSchemaCentrale
    {
        public EEpromRange Range { get; set; }
        public EEpromRange Nome { get; set; }
        public EEpromRange Descrizione { get; set; }
        public EEpromRange Versione { get; set; }
        public EEpromRange ManovreAllaUltimaManutenzione { get; set; }
        public EEpromRange Manovre { get; set; }
        public EEpromRange Data { get; set; }
        public EEpromRange NumeroSerie { get; set; }

    }
}
