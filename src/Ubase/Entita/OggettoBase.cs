/*
 * Base entity with an ID, name, description, audit times and user, all written by XmlSerializer as
 * attributes, plus a change-notification event. Setters here never raise it; subclasses can,
 * through the protected RaiseChanged.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TELVIDEX.Ubase.Entita
{
    /// <summary>
    /// Oggetto base per tutti o quasi tutti gli oggetti usati nel programma
    /// </summary>
    [Serializable]
    public class OggettoBase : INotifyPropertyChanged
    {

      string nome;

      [XmlAttribute]
        public Int64 ID { get; set; }

      [XmlAttribute]
        public string Nome
        {
         get { return nome; }
         set { nome=value; }
        }

      [XmlAttribute]
        public virtual String Descrizione { get; set; }

      [XmlAttribute]
      public virtual DateTime SysUltimaLettura { get; set; }

      [XmlAttribute]
      public virtual DateTime SysUltimaModifica { get; set; }

      [XmlAttribute]
      public virtual string SysUtente { get; set; }





      /// <summary>
      /// The field target keeps the event's delegate out of binary serialization, so subscribers
      /// are not serialized with the object.
      /// </summary>
      [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaiseChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    
    public override String ToString()
        {
            // For ID 7 and Nome Porta this yields {7} Porta.
            return ("{" + ID.ToString() + "} " + Nome);
        }
    
    }

    
}
