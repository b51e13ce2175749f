/*
 * Holds the app's user settings as a plain object that XmlSerializer turns into the settings file
 * and back. Every public read-write property goes into that file. The two TimeSpan values travel
 * through string twin properties in xs:duration form, and one flag is computed rather than stored.
 */
namespace TELVIDEX.Android.Managers
{
    public class Impostazioni
    {
        /// <summary>
        /// A new instance starts with both licences, background discovery and all three connection
        /// kinds switched on. XmlSerializer calls this constructor before it applies the file's
        /// values, so a setting missing from the file keeps the value set here.
        /// </summary>
        public Impostazioni()
        {
            LicenzaUlink = true;
            LicenzaUProg = true;
            BackgroundDiscovery = true;
            Attiva485 = true;
            AttivaBT = true;
            AttivaTCP = true;
        }

        public string Password { get; set; }
        public string Lingua { get; set; }

        public TELVIDEX.Ubase.Entita.Connettore Connettore { get; set; }
        public string Stato { get; set; }

        private System.TimeSpan _senzaInternet = new System.TimeSpan(0, 1, 0);
        /// <summary>
        /// The TimeSpan itself is left out of the XML and travels through SenzaInternetXML instead;
        /// when that attribute is absent, the field keeps its one-minute initial value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]

        public System.TimeSpan SenzaInternet { get { return _senzaInternet; } set { _senzaInternet = value; } }
        /// <summary>
        /// XmlConvert turns the value into an ISO 8601 duration, so one minute is written as "PT1M"
        /// and read back as the same TimeSpan. A malformed string throws FormatException while the
        /// file is being read.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("SenzaInternetXML", DataType = "duration")]
        [System.ComponentModel.DefaultValue("PT0M")]
        public string SenzaInternetXML
        {
            get { return System.Xml.XmlConvert.ToString(_senzaInternet); }
            set { _senzaInternet = System.Xml.XmlConvert.ToTimeSpan(value); }
        }

        private System.TimeSpan _timeToDemo = new System.TimeSpan(0, 1, 0);
        [System.Xml.Serialization.XmlIgnore()]
        public System.TimeSpan TimeToDemo { get { return _timeToDemo; } set { _timeToDemo = value; } }
        /// <summary>
        /// Uses the same scheme as SenzaInternetXML, for TimeToDemo and its one-minute initial
        /// value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("TimeToDemoXML", DataType = "duration")]
        [System.ComponentModel.DefaultValue("PT0M")]
        public string TimeToDemoXML
        {
            get { return System.Xml.XmlConvert.ToString(_timeToDemo); }
            set { _timeToDemo = System.Xml.XmlConvert.ToTimeSpan(value); }
        }

        public bool LicenzaUlink { get; set; }
        public bool LicenzaUProg { get; set; }
        public bool BackgroundDiscovery { get; set; }

        public bool SoloRiceventi { get; set; }

        string uprogURI = "-";
        public string UProgURI
        {
            get { return uprogURI; }
            set { uprogURI = value; }
        }

        /// <summary>
        /// Holds "0000" until it is assigned, including from the XML file.
        /// </summary>
        string uprogPassword = "0000";
        public string UProgPassword
        {
            get { return uprogPassword; }
            set { uprogPassword = value; }
        }

        public string UProgName { get; set; }

        private TELVIDEX.Ubase.Entita.TipoConnettore uprogConnettore;
        public TELVIDEX.Ubase.Entita.TipoConnettore UProgConnettore { get { return uprogConnettore; } set { uprogConnettore = value; } }

        private bool uprogdiscovery;
        public bool UProgDiscovery { get { return uprogdiscovery; } set { uprogdiscovery = value; } }

        public string CloudUsername { get; set; }
        public string CloudPassword { get; set; }
        /// <summary>
        /// This property has no setter, so the serializer skips it. It is true as soon as
        /// CloudUsername holds any non-empty text, even when CloudPassword is empty.
        /// </summary>
        public bool Cloud { get { return !string.IsNullOrEmpty(CloudUsername); } }
        public string CloudChiave { get; set; }


        public bool Attiva485 { get; set; }

        public bool AttivaBT { get; set; }
        public bool AttivaTCP { get; set; }
    }
}
