using System;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    public class Impianto : OggettoBase
    {
        private bool isAccesa = false;
        

        public override string ToString()
        {
            // Falls back to the description when there is no name.
            if (string.IsNullOrEmpty(this.Nome))
                return Descrizione;
            
            return Nome;
        }        

        [XmlAttribute]
        public int IdRete { get; set; }
        [XmlAttribute]
        public string Uri { get; set; }
        [XmlAttribute]
        public string PwsUri { get; set; }
        [XmlAttribute]
        public Int32 VersioneUlink { get; set; }

        /// <summary>
        /// Marked XmlIgnore, so the password is never written to the saved XML and is empty again
        /// after loading.
        /// </summary>
        [XmlIgnore]
        public string Password { get; set; }   

        public List<Scheda> Schede { get; set; }

        /// <summary>
        /// proprietà che stabilisce quando è l'ultima volta che il sistema ha ripreso 
        /// le informazioni dall'impianto
        /// </summary>
        [XmlAttribute]
        public DateTime UltimoSalvataggio { get; set; }

        [XmlIgnore]
        public string PasswordIndice { get; set; }

        /// <summary>
        /// connettore che andrò a stanziare quando andrò a connettermi
        /// </summary>
        public Connettore Connettore { get; set; }

        /// <summary>
        /// indica se l'utente si è logato sull'impianto
        /// </summary>
        [XmlIgnore]
        public bool IsLogged { get; set; }

        /// <summary>
        /// uso questa proprietà per dire se l'impianto è connesso al dispostivo
        /// non salvo su xml per forza: li devono risultare nulle
        /// </summary>
        [XmlIgnore]
        public bool IsAcceso
        {
            get { return isAccesa; }
            // Raises a change notification under the name "IsAcceso", which differs from
            // Centrale's and Ricevente's "IsAccesa"; listeners must use this exact name.
            set { isAccesa = value;RaiseChanged("IsAcceso"); }
        }

        /// <summary>
        /// indica se l'oggetto è stato pizzicato in modo da poterne effettuare il connect
        /// </summary>
        [XmlIgnore]
        public bool IsSelezionato { get; set; }

        /// <summary>
        /// indica il tipo di connettore
        /// </summary>
        [XmlAttribute]
        public TipoConnettore TipoConnettore { get; set; }

        /// <summary>
        /// indica il tipo di impianto
        /// </summary>
        [XmlAttribute]
        public TipoImpianto Tipo { get; set; }

        [XmlAttribute]
        public TipoBrand Brand { get; set; }

        /// <summary>
        /// parametri del sito, cioè se è remoto o locale e parametri xml remotizzati
        /// </summary>
        [XmlIgnore]
        public Sito Sito { get; set; }

        /// <summary>
        /// locale o remoto
        /// </summary>
        [XmlAttribute]
        public TipoSito TipoSito { get; set; }

        /// <summary>
        /// Porta di comunicazione
        /// </summary>
        [XmlAttribute]
        public string Porta { get; set; }

        [XmlAttribute]
        public TipoConnessione Connessione { get; set; }
        
        /// <summary>
        /// proprietà sonda che rileva l'esistenza di un ID nuovo dopo il parse delle schede in indice
        /// serve per scatenare il messaggio di nuovo ID in indice
        /// </summary>
        [XmlIgnore]
        public bool checkID { get; set; }
        [XmlIgnore]
        public string NewID { get; set; }
    }
}
