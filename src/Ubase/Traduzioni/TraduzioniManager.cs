using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using TELVIDEX.Ubase.Entita;

namespace TELVIDEX.Ubase.Traduzioni
{
    public static class TraduzioniManager
    {
        private static ResourceManager manTesti;
        private static ResourceManager manIngressiUscite;
        private static ResourceManager manParametri;
        private static ResourceManager manUProg;
        private static ResourceManager manCloud;

        /// <summary>
        /// Ottiene il Manager di risorse
        /// </summary>
        /// <param name="ass">Assembly</param>
        /// <param name="tipo">Tipo di stringa (Testi, IngressiUscite, Parametri, ecc)</param>
        /// <returns></returns>
        private static ResourceManager GetManager(Assembly ass, string tipo)
        {
            // This reads CurrentCulture, so it only picks the new language if Imposta has set the
            // thread culture before this runs.
            var suffisso = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.ToUpper();
            // The resource name must contain both the type name and "-" plus the upper-case
            // two-letter language code, e.g. "Testi" and "-IT". First throws if no embedded
            // resource matches, so every language needs all five resource files. The ".resources"
            // suffix is stripped because ResourceManager takes the base name.
            return new ResourceManager(ass.GetManifestResourceNames().First(x => x.Contains(tipo) && x.Contains("-" + suffisso)).Replace(".resources", ""), ass);
        }

        private static void GetTraduzioni(Type tipo, ResourceManager manager)
        {
            // Only writable string properties are filled, and they are set with a null target, so
            // the text classes must expose them as static. A key missing from the resources sets
            // the property to null.
            foreach (var i in tipo.GetProperties().Where(x => x.PropertyType == typeof(string) && x.CanWrite))
            {
                var val = manager.GetString(i.Name);
                i.SetValue(null, val);
            }
        }

        public static void Imposta(string lingua)
        {
            if (string.IsNullOrEmpty(lingua))
                return;

            var cult = "";
            // Any value not listed, including "English", falls back to en-US. The match is on
            // lower case, so "Italiano" and "IT" both map to it-IT.
            switch (lingua.ToLower())
            {
                case "it":
                case "italiano":
                    cult = "it-IT";
                    break;
                case "fr":
                case "français":
                    cult = "fr-FR";
                    break;
                case "pt":
                case "portugues":
                    cult = "pt-PT";
                    break;
                case "es":
                case "espanol":
                    cult = "es-ES";
                    break;
                case "de":
                case "deutsch":
                    cult = "de-DE";
                    break;
                case "pl":
                case "polish":
                    cult = "pl-PL";
                    break;
                default:
                    cult = "en-US";
                    break;
            }
            try
            {
                var cultureInfo = new CultureInfo(cult);
                // Both cultures are set together when either differs, so a display language that
                // already matches does not leave the formats (which GetManager reads) behind.
                if (Thread.CurrentThread.CurrentUICulture.Name != cultureInfo.Name || Thread.CurrentThread.CurrentCulture.Name != cultureInfo.Name)
                {
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                    Thread.CurrentThread.CurrentUICulture = cultureInfo;
                }
            }
            catch { }

            // Resources are reloaded on every call, even when the culture did not change.
            GetTraduzioni();
        }

        private static void GetTraduzioni()
        {
            var ass = Assembly.GetExecutingAssembly();
            manTesti = GetManager(ass, "Testi");
            manIngressiUscite = GetManager(ass, "IngressiUscite");
            manParametri = GetManager(ass, "Parametri");
            manUProg = GetManager(ass, "ComandiUProg");
            manCloud = GetManager(ass, "CloudString");


            // These calls must follow the managers above, because each one reads from the manager
            // just created.
            GetTraduzioni(typeof(Testi), manTesti);
            GetTraduzioni(typeof(Parametri), manParametri);
            GetTraduzioni(typeof(IngressiUscite), manIngressiUscite);
            GetTraduzioni(typeof(ComandiUProg), manUProg);
            GetTraduzioni(typeof(CloudString), manCloud);
        }

        public static List<string> GetLingue()
        {
            // These names match the keys that Imposta accepts, so any language added here needs a
            // case there too.
            List<string> l = new List<string>();
            l.Add("English");
            l.Add("Italiano");
            l.Add("Français");
            l.Add("Deutsch");
            l.Add("Espanol");
            l.Add("Portugues");
            l.Add("Polish");
            return l;
        }

        /// <summary>
        /// Ritorna la stringa tradotta sul Testi.
        /// Il Manager di risorse è un file RESX
        /// </summary>
        /// <param name="chiave">Chiave di ricerca</param>
        /// <returns></returns>
        public static string Traduci(object chiave)
        {
            // A null key gives an empty string; any other object is looked up by its ToString
            // text, e.g. an enum value by its name.
            if (chiave != null)
                return Traduci(chiave.ToString());
            return string.Empty;
        }

        public static string Traduci(this string chiave)
        {
            return Traduci(chiave, TELVIDEX.Ubase.Entita.TipoOggetto.Testo);
        }

        /// <summary>
        /// Ritorna la stringa tradotta sul manager specifico in base al tipo oggetto
        /// </summary>
        /// <param name="chiave">Chiave di ricerca</param>
        /// <param name="tipo">Tipo di oggetto. Se Ingresso ricerca i testi per Ingressi/Uscite; se comando o attivazione UProg sui ComandiUProg, altrimenti Testi</param>
        /// <returns></returns>
        public static string Traduci(string chiave, TELVIDEX.Ubase.Entita.TipoOggetto tipo)
        {
            // Every type not listed here, including Testo, is looked up in the Testi resources.
            switch (tipo)
            {
                case TELVIDEX.Ubase.Entita.TipoOggetto.Ingresso:
                    return Traduci(chiave, manIngressiUscite);
                case TELVIDEX.Ubase.Entita.TipoOggetto.ComandoUProg:
                case TELVIDEX.Ubase.Entita.TipoOggetto.AttivazioneUProg:
                    return Traduci(chiave, manUProg);
            }
            return Traduci(chiave, manTesti);
        }

        /// <summary>
        /// Ritorna la stringa tradotta secondo il manager di risorse passato (che sarà un file .resx)
        /// </summary>
        /// <param name="chiave">Chiave di ricerca</param>
        /// <param name="man">Manager di risorse</param>
        /// <returns></returns>
        public static string Traduci(string chiave, ResourceManager man)
        {
            // A blank key returns an empty string rather than itself.
            if (string.IsNullOrWhiteSpace(chiave))
                return string.Empty;
            string t = string.Empty;
            try
            {
                // A lookup error, including a manager that has not been loaded yet, is swallowed
                // so the call falls back to the key.
                t = man.GetString(chiave);
            }
            catch { }

            // An unknown or empty translation returns the key unchanged, so the screen shows the
            // raw code instead of nothing.
            if (string.IsNullOrEmpty(t))
                return chiave;
            return t;
        }

        /// <summary>
        /// Aggiunge al testo di tutti gli item della diagnostica, la traduzione di tale 
        /// elemento in base al codice proveniente dalla centrale
        /// </summary>
        /// <param name="d">Diagnostica</param>
        public static void Traduci(Entita.Diagnostica d)
        {
            if (d == null)
                return;

            if (d.Ingressi != null)
                foreach (var i in d.Ingressi)
                {
                    // Inputs and outputs share one resource set and are looked up by the code name
                    // sent from the board.
                    i.Descrizione = Traduci(i.Nome, manIngressiUscite);
                }

            if (d.Uscite != null)
                foreach (var i in d.Uscite)
                {
                    i.Descrizione = Traduci(i.Nome, manIngressiUscite);
                }
        }

        /// <summary>
        /// Aggiunge al testo di tutti gli item della scheda, la traduzione di tale 
        /// elemento in base al codice proveniente dalla centrale
        /// </summary>
        /// <param name="s">Scheda</param>
        public static void Traduci(TELVIDEX.Ubase.Entita.Scheda s)
        {
            if (s == null)
                return;

            if (s.Centrale != null && s.Centrale.ParametriLogiche != null)
                foreach (var i in s.Centrale.ParametriLogiche)
                {
                    //18-09-2014: il "." nel nome parametro, per via della traduzione in RESX diventa "_". Dovendo cercare qua per can_label_00_idx invece di can_label_00.idx, devo fare la stessa cosa
                    // A livello di resx per riferisciti ai parametri, dovremo utilizzare gli underscore
                    var nomeCerca = i.Nome;
                    // Resource keys cannot hold ".", " " or "-", so all three become "_", e.g.
                    // "can_label_00.idx" is looked up as "can_label_00_idx". Nome must not be null
                    // here.
                    if (nomeCerca.Contains("."))
                        nomeCerca = nomeCerca.Replace(".", "_");
                    if (nomeCerca.Contains(" "))
                        nomeCerca = nomeCerca.Replace(" ", "_");
                    if (nomeCerca.Contains("-"))
                        nomeCerca = nomeCerca.Replace("-", "_");
                    i.Descrizione = Traduci(nomeCerca, manParametri);
                }
        }

        public static string[] Traduci(Type enumType)
        {
            // Each enum name is translated through the Testi resources, and the array keeps the
            // order that Enum.GetNames returns.
            var t = Enum.GetNames(enumType);

            for (var i = 0; i < t.Length; i++)
            {
                t[i] = Traduci(t[i]);
            }
            return t;
        }

        /// <summary>
        /// Indica il codice lingua attualmente in uso
        /// </summary>
        public static string LinguaAttiva
        {
            get
            {
                // This is the same upper-case code that GetManager uses to pick the resource
                // files.
                return Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.ToUpper();
            }
        }
    }
}
