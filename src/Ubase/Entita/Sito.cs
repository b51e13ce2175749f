/*
 * Describes a site: owner, address, dates, cloud sync state and the list of installations, whose
 * on-state decides the site's IsAcceso. SitoHeader copies a site's ID as text, name, description
 * and last change into a flat record with a user and a CloudStatoSync state; SitoHeaderAndroid
 * carries the same fields built from plain values, with the state as an integer. CloudStatoSync
 * lists the sync states, with several names sharing one value.
 */
using System;
using System.Collections.Generic;

namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    public class Sito : OggettoBase
    {
        private CloudStatoSync cloudStato;
        private Boolean isAcceso;

        public override string ToString()
        {
            return this.Proprietario;
        }

        /// <summary>
        /// The hash depends only on ID, so ID must not change while the site is a key in a hashed
        /// collection.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Proprietario
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Indirizzo
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Citta
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public DateTime DataInstallazione
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public DateTime DataCreazione
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public CloudStatoSync CloudStato
        {
            get { return this.cloudStato; }
            set
            {
                // Assigned before RaiseChanged is called, so the new state is already readable
                // when it runs.
                this.cloudStato = value;
                this.RaiseChanged("CloudStato");
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string CloudUtente
        {
            get;
            set;
        }

        public List<Impianto> Impianti { get; set; }

        public Boolean IsAcceso
        {
            get
            {
                // Recomputed from Impianti on every read, replacing whatever the setter stored:
                // true as soon as one installation reports IsAcceso, false when Impianti is null,
                // empty or all off.
                this.isAcceso = false;

                if (this.Impianti != null)
                {
                    foreach (var impianto in this.Impianti)
                    {
                        if (impianto.IsAcceso)
                        {
                            this.isAcceso = impianto.IsAcceso;
                            break;
                        }
                    }
                }

                return this.isAcceso;
            }
            set
            {
                this.isAcceso = value;
                this.RaiseChanged("IsAcceso");
            }
        }

        public Sito()
        {
        }
    }


    public class SitoHeader : OggettoBase
    {
        public SitoHeader()
        {
        }

        /// <summary>
        /// s must not be null, since its ID is read first. The ID parameter fills Utente, not the
        /// header's ID, and defaults to an empty string; Stato defaults to Aggiornato.
        /// </summary>
        public SitoHeader(Sito s, CloudStatoSync Stato_new = CloudStatoSync.Aggiornato, string ID = "")
        {
            this.Sito = s.ID.ToString();
            this.SitoHeaderNome = s.Nome;
            this.SitoHeaderDescrizione = s.Descrizione;
            this.SitoHeaderSysUltimaModifica = s.SysUltimaModifica;
            this.Utente = ID;
            this.Stato = Stato_new;
        }

        public string Sito { get; set; }
        public string SitoHeaderNome { get; set; }
        public string SitoHeaderDescrizione { get; set; }
        public DateTime SitoHeaderSysUltimaModifica { get; set; }

        public string Utente { get; set; }
        public CloudStatoSync Stato { get; set; }

    }
    public class SitoHeaderAndroid : OggettoBase
    {
        public SitoHeaderAndroid()
        {
        }

        /// <summary>
        /// The default stato of 2 is the integer value of CloudStatoSync.Aggiornato, the third
        /// member, matching SitoHeader's default state.
        /// </summary>
        public SitoHeaderAndroid(string sito_id,string sito_nome, string sito_descrzione,DateTime sito_data, string CloudUtente, int stato = 2)
        {

            this.Sito = sito_id;
            this.SitoHeaderNome = sito_nome;
            this.SitoHeaderDescrizione = sito_descrzione;
            this.SitoHeaderSysUltimaModifica = sito_data;
            this.Utente = CloudUtente;
            this.Stato = stato;
        }
        public string Sito { get; set; }
        public string SitoHeaderNome { get; set; }
        public string SitoHeaderDescrizione { get; set; }
        public DateTime SitoHeaderSysUltimaModifica { get; set; }

        public string Utente { get; set; }
        public Int32 Stato { get; set; }

    }

    /// <summary>
    /// Members take values 0 to 19 in declaration order, so InUpload is 0 and Backup_Eliminato is
    /// 19; reordering or inserting members changes the meaning of integers stored in
    /// SitoHeaderAndroid.Stato.
    /// </summary>
    public enum CloudStatoSync
    {
        InUpload,
        InDownload,
        Aggiornato,
        Attenzione,
        Estratto,
        Bloccato,
        Eliminato,
        Nuovo,
        errore,
        locked,
        locking,
        operazione,
        deleting,
        unlocking,
        nullo,
        Archived,
        Conflicted,
        Modificato_Estratto,
        Modificato_NonEstratto,
        Backup_Eliminato,
        /// <summary>
        /// These aliases add no values: unlocked, SyncOn and Archiviato equal Estratto (4) and
        /// NonPresenteInCloud equals Backup_Eliminato (19), so comparisons cannot tell them apart
        /// and ToString may return any name sharing the value.
        /// </summary>
        unlocked = Estratto,
        SyncOn = Estratto,
        Archiviato = Estratto,
        NonPresenteInCloud = Backup_Eliminato

    }
}
