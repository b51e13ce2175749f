/*
 * Holds the connection settings of a device connector and a list of IP entries. Every value is
 * stored as an XML attribute except RangeItems, which is written as an array element.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    public class Connettore
    {
        /// <summary>
        /// Returns Descrizione as it is, which may be null.
        /// </summary>
        public override string ToString()
        {
            return Descrizione;
        }

        /// <summary>
        /// Joins the description, MAC and protocol with Windows line breaks for multi-line display.
        /// A null part becomes an empty line.
        /// </summary>
        public string DescrizioneEstesa
        {
            get
            {
                return Descrizione + "\r\n" + MAC + "\r\n" + Protocollo;
            }
        }

        [XmlAttribute]
        public string Nome { get; set; }
        [XmlAttribute]
        public string Descrizione { get; set; }
        [XmlAttribute]
        public string Protocollo { get; set; }
        [XmlAttribute]
        public string MAC { get; set; }
        [XmlAttribute]
        public TipoConnettore Tipo { get; set; }
        [XmlAttribute]
        public string Utente { get; set; }
        [XmlAttribute]
        public string Versione { get; set; }
        [XmlAttribute]
        public string Porta { get; set; }
        [XmlArray]
        public List<IpItem> RangeItems { get; set; }

    }
    [Serializable]
    public class IpItem
    {
        [XmlAttribute]
        public string Ip { get; set; }
        [XmlAttribute]
        public string pp { get; set; }
    }
}
