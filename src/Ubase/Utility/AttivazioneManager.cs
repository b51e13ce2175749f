/*
 * Stores and checks program activation data through RegistryKey. LeggiRegistro decrypts the stored
 * Chiave with Encryption.Decrypt and, as a side effect, fills the cached serial number, username
 * and password fields. CodiceCD and Valida read that decrypted text as "code|mac". SalvaRegistro,
 * ResetPassword and IsAccettato get the key through GetRegistryKey, change values in memory, and
 * call Close to write the settings file.
 */
using System;
using System.Linq;
using System.Windows.Controls;

namespace TELVIDEX.Ubase.Utility
{
    public class AttivazioneManager
    {
        static RegistryKey root = RegistryKey.CurrentUser;
        static string chiaveRegistro;
        static string codiceCD = null;
        static string password = null;
        static string username = null;
        static string serialNumber = null;

        /// <summary>
        /// Falls back to a fixed default name when unset or empty, so the subkey path always has a
        /// name.
        /// </summary>
        public static string ChiaveRegistro
        {
            get
            {
                if (string.IsNullOrEmpty(chiaveRegistro))
                    return "TELVIDEX-ubase2";
                return chiaveRegistro;
            }
            set
            {
                chiaveRegistro = value;
            }
        }
        /// <summary>
        /// Takes the part before the first '|' of the decrypted key; for example,
        /// "AB12|001122AABBCC" gives "AB12", and text with no '|' gives empty. Only a non-empty
        /// result is cached, so an empty one rereads the file on each access.
        /// </summary>
        public static string CodiceCD
        {
            get
            {
                if (string.IsNullOrEmpty(codiceCD))
                {
                    codiceCD = LeggiRegistro();
                    var array = codiceCD.Split('|');
                    if (array == null || array.Count() < 2)
                        codiceCD = string.Empty;
                    else
                        codiceCD = array[0];
                }
                return codiceCD;
            }
        }
        /// <summary>
        /// Like Username and SerialNumber, this relies on LeggiRegistro filling the field as a side
        /// effect. While the stored value is empty, the file is reread on every access.
        /// </summary>
        public static string Password
        {
            get
            {
                if (string.IsNullOrEmpty(password))
                {
                    LeggiRegistro();
                }
                return password;
            }
        }
        public static string Username
        {
            get
            {
                if (string.IsNullOrEmpty(username))
                {
                    LeggiRegistro();
                }
                return username;
            }
        }
        public static string SerialNumber
        {
            get
            {
                if (string.IsNullOrEmpty(serialNumber))
                {
                    LeggiRegistro();
                }
                return serialNumber;
            }
        }

        /// <summary>
        /// Esegue la validazione dell'attivazione del programma in relazione al campo specificato dal mac address
        /// </summary>
        public static bool Valida(string mac)
        {
            if (string.IsNullOrEmpty(mac)) return false;
            return Valida(CodiceCD, mac);
        }

        /// <summary>
        /// Esegue la validazione dell'attivazione del programma in relazione al campo specificato dal mac address
        /// </summary>
        public static bool Valida(string codice, string mac)
        {
            // A failed decryption yields an empty string, so an unreadable key returns false.
            var chiave = LeggiRegistro();

            if (string.IsNullOrEmpty(chiave)) return false;

            var array = chiave.Split('|');

            if (array == null || array.Count() < 2)
                return false;

            // Parts past the second are ignored, so "AB12|MAC|x" still matches code AB12 and mac
            // MAC.
            if (array[0] == codice
                && array[1] == mac)
            {
                return true;
            }
            return false;
        }


        public static string LeggiRegistro()
        {
            string chiave = string.Empty;
            try
            {
                // A missing entry comes back as null from GetValue, and calling ToString on it
                // throws. The empty catch then returns whatever chiave held, and the fields not
                // yet assigned keep their previous values.
                RegistryKey rk = root.OpenSubKey("SOFTWARE", true).OpenSubKey(@"TELVIDEX\" + ChiaveRegistro, true);
                if (rk != null)
                {
                    chiave = rk.GetValue("Chiave").ToString();
                    chiave = Encryption.Decrypt(chiave);
                    //Acquisisco i valori
                    serialNumber = rk.GetValue("SerialNumber").ToString();
                    username = rk.GetValue("Username").ToString();
                    password = rk.GetValue("Pwd").ToString();
                }
            }
            catch { }
            return chiave;
        }

        public static void SalvaRegistro(string codice, string chiave, string pass, string username, string serialNumber)
        {
            // chiave is stored unchanged, so the caller must pass text already in the encrypted
            // form LeggiRegistro decrypts. GetRegistryKey reloads the file before the writes, and
            // Close persists them.
            var rk = GetRegistryKey();
            // pass is normalized because SetValue calls ToString on each value; the other
            // arguments must be non-null.
            if (string.IsNullOrEmpty(pass))
                pass = "";

            // Only the CodiceCD cache is refreshed here. Username, Password and SerialNumber keep
            // their cached values.
            codiceCD = codice;

            rk.SetValue("Chiave", chiave);
            rk.SetValue("CodiceCD", codice);
            rk.SetValue("Pwd", pass);
            rk.SetValue("Username", username);
            rk.SetValue("SerialNumber", serialNumber);

            rk.Close();
        }

        /// <summary>
        /// Costruisce la chiave del registro e crea nel caso la sottochiave
        /// </summary>
        static RegistryKey GetRegistryKey()
        {            
            RegistryKey soft = root.OpenSubKey("SOFTWARE", true);
            RegistryKey rk = soft.OpenSubKey(@"TELVIDEX\" + ChiaveRegistro, true);
            if (rk == null)
                rk = soft.CreateSubKey(@"TELVIDEX\" + ChiaveRegistro);
            return rk;
        }

        /// <summary>
        /// Elimina tutti i valori del registro impostandoli a stringa vuota
        /// </summary>
        public static void Reset()
        {
            // Keeps the cached password, which is stored as empty if still null because
            // LeggiRegistro has not filled it.
            SalvaRegistro("", "", password, "", "");
        }

        /// <summary>
        /// Resetta la password dell'amministratore impostandola stringa vuota
        /// </summary>
        public static void ResetPassword()
        {
            var rk = GetRegistryKey();
            // Only the stored value is cleared; the cached password field keeps its old value.
            rk.SetValue("Pwd", "");
            rk.Close();
        }

        public static bool IsAccettato()
        {
            return IsAccettato(null);
        }
        /// <summary>
        /// Restituisce il valore del terminale accettato o meno
        /// </summary>
        public static bool IsAccettato(object valore)
        {
            bool acc = false;
            try
            {
                var rk = GetRegistryKey();

                // A non-null valore is stored via ToString before being read back; for example,
                // true becomes "True".
                if (valore != null)
                    rk.SetValue("Accettato", valore);

                // A missing entry gives null, which Convert.ToBoolean turns into false. Text other
                // than a boolean throws, and the catch returns false without reaching Close.
                acc = Convert.ToBoolean(rk.GetValue("Accettato"));
                rk.Close();
            }
            catch { }
            return acc;
        }
    }
}
