using System.Collections.Generic;
using System.Xml.Serialization;

namespace TELVIDEX.Ubase.Entita
{
    /// <summary>
    /// The serializer uses the English element names below; changing them breaks loading of saved
    /// files.
    /// </summary>
    [XmlType("Diagnostic")]
    public class Diagnostica : OggettoBase
    {       
        [XmlElement("Motor1")]
        public DiagnosticaMotore Motore1 { get; set; }
        [XmlElement("Motor2")]
        public DiagnosticaMotore Motore2 { get; set; }

        [XmlArray("Inputs")]
        public List<DiagnosticaIngresso> Ingressi { get; set; }
        [XmlArray("Exits")]
        public List<DiagnosticaUscita> Uscite { get; set; }
    }

    public class DiagnosticaMotore
    {
        public override string ToString()
        {
            // ID and Ritorno are not serialized, so after loading from XML they show their
            // defaults.
            return "[" + ID.ToString() + "] " + Posizione.ToString() + " " + Ritorno.ToString();
        }

        /// <summary>
        /// motore 1 o 2, non ha senso serializzarlo perchè ha già motore 1,2
        /// </summary>
        [XmlIgnore]
        public int ID { get; set; }


        /// <summary>
        /// uso questo per sapere se sono setttato in fase di ritorno o meno
        /// questo campo non ha senso serializzarlo
        /// </summary>
        [XmlIgnore]
        public bool Ritorno { get; set; }

        [XmlAttribute("Motor")]
        public int Motore { get; set; }
        [XmlAttribute("Position")]
        public int Posizione { get; set; }
        [XmlAttribute("Speed")]
        public int Velocita { get; set; }
        [XmlAttribute("Current")]
        public int Corrente { get; set; }
        [XmlAttribute("Threshold")]
        public int Soglia { get; set; }

        /// <summary>
        /// These lists carry no XmlArray name, so they keep their Italian element names, unlike the
        /// ones on Diagnostica.
        /// </summary>
        public List<DiagnosticaIngresso> Ingressi { get; set; }
        public List<DiagnosticaIngresso> Uscite { get; set; }
    }

    /// <summary>
    /// Derives from the input type only to get a separate XML type name, "Exit".
    /// </summary>
    [XmlType("Exit")]
    public class DiagnosticaUscita : DiagnosticaIngresso
    {
    }
}
