using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Windows;
using System.Security.Cryptography;
using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Ubase.Utility
{
    public class XmlManager
    {        
        public static bool NonCriptare { get { return false; } }
        /// <summary>
        /// Legge il path indicato e applica i dati alla classe di riferimento
        /// </summary>
        public static T Get<T>(string path) where T : class, new()
        {
            var lista = new T();
            try 
            {   
                lista = Get<T>(File.ReadAllText(path), true);
            }
            catch(Exception ex)
            {
                ErrorList.Instance.AddError(new ErrorWrapper { Metodo = "Get<T>(string path)", Classe = nameof(XmlManager), Errore = ex.ToString() });
            }
            return lista;
        }
        /// <summary>
        /// Deserializza il type dalla stringa xml
        /// </summary>
        /// <param name="leggiStringa">Indica se trattasi di stringa xml e non di file path da leggere</param>
        public static T Get<T>(string xml, bool leggiStringa) where T : class, new()
        {
            T tipo = null;
            tipo = default(T);
            try
            {
                byte[] bytes;
                if (!NonCriptare)
                {
                    bytes = System.Convert.FromBase64String(xml);
                }
                else
                {
                    bytes = Encoding.Default.GetBytes(xml);
                }
                MemoryStream stream = new MemoryStream(bytes);
                XmlSerializer xser = new XmlSerializer(typeof(T));
                tipo = (T)xser.Deserialize(stream);
            }
            catch
            {
                tipo = new T();
            }
            return tipo;
        }

        /// <summary>
        /// Salva la lista passata al percorso indicato
        /// </summary>
        public static void Save<T>(string FullPath, object lista)
        {
            var xml = GetXml(lista);
            File.WriteAllText(FullPath, xml);
        }

        public static string GetXml(object lista)
        {
            var res = string.Empty;
            XmlSerializer xser = new XmlSerializer(lista.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                xser.Serialize(stream, lista);
                byte[] bytes = stream.ToArray();
                if (!NonCriptare)
                {
                    res = Convert.ToBase64String(bytes);
                }
                else
                {
                    res = Encoding.Default.GetString(bytes);
                }
            }
            return res;
        }
    }
}
