/*
 * Represents a radio receiver with its codes, output and button settings, and its list of remote
 * controls. It links back to its board through Scheda, which is not serialized. When Scheda is
 * unset, ToString and other board-dependent behaviour fall back. TelecomandoCorrente and IsAccesa
 * notify listeners through RaiseChanged when set.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    public class Ricevente : OggettoBase
    {
        [XmlIgnore]
        private Telecomando tele = null;
        private bool isAccesa = false;

        public Ricevente()
        {

        }

        public Ricevente(Scheda s)
        {
            this.Scheda = s;
        }

        /// <summary>
        /// Names the receiver by its board mapping. The three Clonix 64/128 variants all show as
        /// 'Clonix64', other mappings show as the enum name, and with no board the description is
        /// used.
        /// </summary>
        public override string ToString()
        {
            if (this.Scheda != null)
            {
                switch (this.Scheda.TipoMappatura)
                {
                    case TipoMappatura.Clonix64_128_Parziale:
                    case TipoMappatura.Clonix64_128_Completa:
                    case TipoMappatura.Clonix128_Bixt_Scorrevoli:
                        return "Clonix64";
                    default:
                        return this.Scheda.TipoMappatura.ToString();
                }
            }

            return Descrizione;
        }

        [XmlAttribute]
        public Int64 IDCentraleAssociata { get; set; }
        [XmlAttribute]
        public string CodiceRicevitore { get; set; }
        [XmlAttribute]
        public string CodiceComunita { get; set; }

        public List<Telecomando> Telecomandi { get; set; }

        [XmlAttribute]
        public TipoUscita Uscita1 { get; set; }
        [XmlAttribute]
        public TipoUscita Uscita2 { get; set; }
        [XmlAttribute]
        public TipoUscita Uscita3 { get; set; }
        [XmlAttribute]
        public TipoUscita Uscita4 { get; set; }


        [XmlAttribute]
        public TipoTasto Tasto1 { get; set; }
        [XmlAttribute]
        public TipoTasto Tasto2 { get; set; }
        [XmlAttribute]
        public TipoTasto Tasto3 { get; set; }
        [XmlAttribute]
        public TipoTasto Tasto4 { get; set; }

        [XmlAttribute]
        public int TelecomandiNumero { get; set; }

        /// <summary>
        /// With a list, free slots are TelecomandiNumero minus the count: 64 slots and 10 remotes
        /// give 54, and a full or overfilled list gives zero or less. Without a list it returns
        /// TelecomandiNumero, or 1 when that is zero or negative.
        /// </summary>
        [XmlAttribute]
        public int TelecomandiDisponibili
        {
            get
            {
                if (this.Telecomandi != null)
                {
                    return this.TelecomandiNumero - this.Telecomandi.Count;
                }
                else
                {
                    if (this.TelecomandiNumero <= 0)
                        return 1;

                    return this.TelecomandiNumero;
                }
            }
        }

        /// <summary>
        /// proprietà per contenere il contenuto dell'eeprom di tutta la sezione
        /// non deve essere salvato su xml, xli
        /// </summary>
        [XmlIgnore]
        public string EEpromParziale { get; set; }

        /// <summary>
        /// Not written to XML, so after loading it stays null until assigned, and ToString then
        /// returns Descrizione.
        /// </summary>
        [XmlIgnore]
        public Scheda Scheda { get; set; }

        /// <summary>
        /// indica il telecomando attualmente selezionato ID
        /// </summary>
        public Telecomando TelecomandoCorrente
        {
            get { return this.tele; }
            // The field is updated before the notification, so handlers read the new remote.
            set { this.tele = value; RaiseChanged("TelecomandoCorrente"); }
        }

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
        [XmlAttribute]
        public int TelecomandiMax { get; set; }
    }
}
