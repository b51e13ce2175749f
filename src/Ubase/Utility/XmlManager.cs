/*
 * Serializes objects with XmlSerializer and, because NonCriptare returns false, base64-encodes the
 * XML bytes on save and decodes base64 on load. Get(path) reads the file text and hands it to the
 * string overload. Both Get overloads return a new T instead of throwing, while Save lets write
 * errors reach the caller.
 */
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
            // Starts from an empty object so an unreadable file still returns one. For example, a
            // missing settings file yields an empty list.
            var oggetto = new T();
            try 
            {   
                oggetto = Get<T>(File.ReadAllText(path), true);
            }
            catch(Exception ex)
            {
                ErrorList.Instance.AddError(new ErrorWrapper { Metodo = "Get<T>(string path)", Classe = nameof(XmlManager), Errore = ex.ToString() });
            }
            return oggetto;
        }
        /// <summary>
        /// Deserializza il type dalla stringa xml
        /// </summary>
        /// <param name="leggiStringa">Indica se trattasi di stringa xml e non di file path da leggere</param>
        public static T Get<T>(string xml, bool leggiStringa) where T : class, new()
        {
            T oggetto = null;
            try
            {
                byte[] bytes;
                if (!NonCriptare)
                {
                    // Plain XML text is not valid base64, so a file written without encoding fails
                    // here and falls to the catch.
                    bytes = System.Convert.FromBase64String(xml);
                }
                else
                {
                    bytes = Encoding.Default.GetBytes(xml);
                }
                MemoryStream stream = new MemoryStream(bytes);
                XmlSerializer xser = new XmlSerializer(typeof(T));
                oggetto = (T)xser.Deserialize(stream);
            }
            catch
            {
                // Bad base64 or XML that does not match T yields a default object with no error
                // logged.
                oggetto = new T();
            }
            return oggetto;
        }

        /// <summary>
        /// Salva la lista passata al percorso indicato
        /// </summary>
        public static void Save<T>(string FullPath, object oggetto)
        {
            var xml = GetXml(oggetto);
            // Overwrites any existing file; IO failures propagate to the caller.
            File.WriteAllText(FullPath, xml);
        }

        public static string GetXml(object oggetto)
        {
            var res = string.Empty;
            // Uses the runtime type of oggetto, so the generic parameter of Save has no effect on
            // the output.
            XmlSerializer xser = new XmlSerializer(oggetto.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                xser.Serialize(stream, oggetto);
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
