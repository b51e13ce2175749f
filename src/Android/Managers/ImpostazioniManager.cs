/*
 * Loads the settings object lazily from a Base64 text file in the storage directory and writes it
 * back on request, keeping one shared instance for the whole process. Password is kept decrypted
 * in memory and encrypted only inside the file. The Impostazioni getter triggers Leggi on first
 * use; Salva writes whatever that instance currently holds.
 */
namespace TELVIDEX.Android.Managers
{
    public class ImpostazioniManager
    {
        static Impostazioni imp = null;

        /// <summary>
        /// This is always false, so both reading and writing take the Base64 branch.
        /// </summary>
        public static bool NonCriptare { get { return false; } }

        public static Impostazioni Impostazioni
        {
            get
            {
                if (imp == null)
                    Leggi();
                return imp;
            }
        }

        static string NomeFile { get { return TELVIDEX.Ubase.Utility.Costanti.NomeApplicazione + ".Impostazioni.xml"; } }
        static void Leggi()
        {
            try
            {
                var s = System.IO.File.ReadAllText(System.IO.Path.Combine(TELVIDEX.Ubase.Manager.StorageManager.DirectoryPath, NomeFile));
                byte[] bytes;
                if (!NonCriptare)
                    bytes = System.Convert.FromBase64String(s);
                else
                    bytes = System.Text.Encoding.Default.GetBytes(s);
                imp = (Impostazioni)new System.Xml.Serialization.XmlSerializer(typeof(Impostazioni)).Deserialize(new System.IO.MemoryStream(bytes));
                // Only Password gets a second layer of encryption on top of the Base64 wrapping.
                imp.Password = TELVIDEX.Ubase.Utility.Encryption.Decrypt(imp.Password);
            }
            catch
            {
                // Any failure, whether a missing file, bad Base64, bad XML or a failed decryption,
                // replaces the settings with defaults and resets activation.
                imp = new Impostazioni();
                imp.Lingua = "English";
                TELVIDEX.Ubase.Utility.AttivazioneManager.Reset();
            }
        }
        public static void Salva()
        {
            var nf = System.IO.Path.Combine(TELVIDEX.Ubase.Manager.StorageManager.DirectoryPath, NomeFile);
            try
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(Impostazioni));
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    // Password is encrypted in place only for serialization. Salva uses the field
                    // directly, so the settings must already be loaded before it is called.
                    imp.Password = TELVIDEX.Ubase.Utility.Encryption.Encrypt(imp.Password);
                    ser.Serialize(ms, Impostazioni);
                    var bytes = ms.ToArray();
                    string s = "";
                    if (!NonCriptare)
                        s = System.Convert.ToBase64String(bytes);
                    else
                        s = System.Text.Encoding.Default.GetString(bytes);
                    System.IO.File.WriteAllText(nf, s);
                }
            }
            catch
            { 
            }
            // This runs whether or not the write succeeded and returns the in-memory password to
            // plain text. Write errors are swallowed, so callers get no sign of a failed save.
            imp.Password = TELVIDEX.Ubase.Utility.Encryption.Decrypt(imp.Password);
        }
    }
}
