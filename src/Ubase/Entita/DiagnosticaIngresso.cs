/*
 * Describes one diagnostic input, mapped by XmlSerializer to an Input element whose only
 * attributes are Name and Status; Descrizione and Versione stay out of the XML.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace TELVIDEX.Ubase.Entita
{
    [XmlType("Input")]
    public class DiagnosticaIngresso : INotifyPropertyChanged
    {

        bool attivo;


        public event PropertyChangedEventHandler PropertyChanged;

        public void RaiseChanged(string nome)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(nome));
        }

      [XmlAttribute("Name")]
        public string Nome { get; set; }

      [XmlIgnore]
        public String Descrizione { get; set; }

      [XmlAttribute("Status")]
        public Boolean Attivo { get { return attivo; } set { attivo = value; RaiseChanged("Attivo"); } }

        [XmlIgnore]
        public int Versione { get; set; }
     }

}
