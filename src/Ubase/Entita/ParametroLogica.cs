using System;
using System.Xml.Serialization;

namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    public class ParametroLogica : OggettoBase
    {
        private TipoParametroLogica tipo;

        public override string ToString()
        {
            // Shows the key name, not the description.
            return NomeUnivoco.ToString();
        }

        [XmlAttribute]
        public TipoParametroLogica Tipo
        {
            get { return tipo; }
            set { this.tipo = value; }
        }

        [XmlIgnore]
        public override string Descrizione
        {
            get
            {
                // When there is no description, the enum name of the type is used. The description
                // is not serialized here, so it is always this fallback after loading.
                if (string.IsNullOrEmpty(base.Descrizione))
                {
                    return this.tipo.ToString();
                }

                return base.Descrizione;
            }
            set
            {
                base.Descrizione = value;
            }
        }

        /// <summary>
        /// Timestamps are overridden only so they can be excluded from the XML.
        /// </summary>
        [XmlIgnore]
        public override DateTime SysUltimaLettura { get; set; }

        [XmlIgnore]
        public override DateTime SysUltimaModifica { get; set; }

        [XmlAttribute]
        public int Posizione { get; set; }
        [XmlAttribute]
        public int Locazione { get; set; }

        /// <summary>
        /// Defaults to one byte, so XML that has no NumeroBytes attribute still reads as
        /// single-byte.
        /// </summary>
        private int numeroBytes = 1;
        [XmlAttribute]
        public int NumeroBytes
        {
            get { return numeroBytes; }
            set { numeroBytes = value; }
        }

        /// <summary>
        /// conserva puntatore al valore
        /// </summary>
        public Object Valore { get; set; }
        /// <summary>
        /// indica se questo parametro può essere visualizzato dall'utente
        /// </summary>
        [XmlAttribute]
        public bool Nascondi { get; set; }


        /// <summary>
        /// indica il tipo di mappatura di riferimento 
        /// </summary>
        [XmlAttribute]
        public TipoMappatura TipoMappatura { get; set; }

        /// <summary>
        /// indica se il parametro ha la possibilità di essere togglato come ON OFF
        /// </summary>
        [XmlAttribute]
        public bool IsOnOff { get; set; }

        /// <summary>
        /// indica se il parametro è la lingua scelta
        /// </summary>
        [XmlIgnore]
        public bool IsLingua
        {
            get
            {
                return NomeUnivoco == TipoParametroNome.Lingua;
            }
        }

        [XmlIgnore]
        public bool IsIndirizzo
        {
            get
            {
                return NomeUnivoco == TipoParametroNome.Indirizzo;
            }
        }

        [XmlIgnore]
        public bool IsParametro
        {
            get { return this.Tipo == TipoParametroLogica.Parameter; }
        }
        /// <summary>
        /// limit avanzate
        /// </summary>
        [XmlAttribute]
        public int Min { get; set; }
        [XmlAttribute]
        public int Max { get; set; }
        [XmlIgnore]
        public bool IsValido
        {
            get
            {
                // A null value is always invalid. So is any value Convert.ToInt32 rejects, such as
                // text that is not a number or one beyond the int range. Both Min and Max bounds
                // are inclusive: with Min 0 and Max 0, only 0 passes.
                if (this.Valore == null)
                    return false;

                try
                {
                    int num = Convert.ToInt32(this.Valore);

                    return num >= this.Min && num <= this.Max;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// nome univoco del parametro (chiave)
        /// </summary>
        [XmlAttribute]
        public TipoParametroNome NomeUnivoco { get; set; }

        /// <summary>
        /// indicativo della pericolosità
        /// </summary>
        [XmlAttribute]
        public TipoParametroPericolisita Pericolosita { get; set; }

        /// <summary>
        /// indica se modificabile
        /// </summary>
        [XmlIgnore]
        public bool IsModificabile { get; set; }
    }
}
