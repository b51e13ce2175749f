/*
 * Represents a remote control enrolled on a receiver, with its serial number, seed, slot position,
 * index, label and the button bound to each of four outputs. The static GetTasto overloads turn a
 * button into its pressed-button code, and a character in a string into a button. MostraIndice
 * looks through the receiver to its board's mapping type. Ricevente and TastoPremuto are
 * XmlIgnore, so after XML loading Ricevente is null until assigned and MostraIndice is false.
 */
using System;

namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    public class Telecomando : OggettoBase
    {
        public override string ToString()
        {
            // A null part becomes empty text in the concatenation, leaving a leading or trailing
            // space.
            return this.Etichetta + " " + this.Proprietario;
        }

        public Telecomando()
        {
        }

        public Telecomando(Ricevente ricevente)
        {
            this.Ricevente = ricevente;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Proprietario { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public string SerialNumber { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public int Posizione { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public int Indice { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public string Seed { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public string Etichetta { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public bool IsNonCancellabile { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public TipoTasto Uscita1 { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public TipoTasto Uscita2 { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public TipoTasto Uscita3 { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public TipoTasto Uscita4 { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public Ricevente Ricevente { get; set; }
        [System.Xml.Serialization.XmlIgnore()]
        public TipoTastoPremuto TastoPremuto { get; set; }

        public static TipoTastoPremuto GetTasto(TipoTasto t)
        {
            // Tasto1 to Tasto4 map to T1 to T4; any other value, such as Nessuno, falls through to
            // TS.
            switch (t)
            {
                case TipoTasto.Tasto1:
                    {
                        return TipoTastoPremuto.T1;
                    }
                case TipoTasto.Tasto2:
                    {
                        return TipoTastoPremuto.T2;
                    }
                case TipoTasto.Tasto3:
                    {
                        return TipoTastoPremuto.T3;
                    }
                case TipoTasto.Tasto4:
                    {
                        return TipoTastoPremuto.T4;
                    }
            }
            return TipoTastoPremuto.TS;
        }

        public static TipoTasto GetTasto(string str)
        {
            // Reads the first character, the same as passing indice 1.
            return Telecomando.GetTasto(str, 1);
        }

        public static TipoTasto GetTasto(string str, int indice)
        {
            // indice is 1-based: indice 1 reads str[0]. A null str or an indice outside 1 to
            // str.Length throws before any matching.
            char chr = str[indice - 1];

            // Only one character is examined: '1' gives Tasto4, '2' Tasto1, '4' Tasto2, '8'
            // Tasto3, anything else Nessuno. For "84" with indice 2 the character '4' yields
            // Tasto2.
            switch (chr)
            {
                case '1':
                    {
                        return TipoTasto.Tasto4;
                    }

                case '2':
                    {
                        return TipoTasto.Tasto1;
                    }
                case '4':
                    {
                        return TipoTasto.Tasto2;
                    }
                case '8':
                    {
                        return TipoTasto.Tasto3;
                    }
            }

            return TipoTasto.Nessuno;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public Boolean IsReplay { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public Int32 Frequenza { get; set; }
        [System.Xml.Serialization.XmlAttribute()]
        public String SerialNumberReplay { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public bool MostraIndice
        {
            get
            {
                // False when there is no receiver or the receiver has no board; otherwise the
                // board's mapping type decides.
                if (this.Ricevente != null && this.Ricevente.Scheda != null)
                {
                    // Compared by value: RTD512 and RTD2048 have aliases, so ToString() may not
                    // return the name starting with "RTD".
                    var tipo = this.Ricevente.Scheda.TipoMappatura;
                    return tipo == TipoMappatura.RTD512 || tipo == TipoMappatura.RTD2048;
                }
                return false;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public Boolean IsSNlinkToSeed { get; set; }


    }
}
