/*
 * Backs desktop WPF and registry types with Android ones. TextBlock forwards to a wrapped
 * TextView, and RegistryKey keeps all name/value pairs in one static list persisted as XML in a
 * settings file beside FullPath. FontWeights and Brushes hold strings that stay null until
 * assigned. RegistryKey callers open a key, which reloads the list, then set or read values in
 * memory and call Close to write them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Controls;
using TELVIDEX.Ubase.Utility;
using Android.Widget;
using Android.Webkit;
using System.Windows.Media;
using Android.Graphics;
using Android.Views;
using System.Windows;

namespace System.Windows.Controls
{
    public class TextBlock
    {
        Android.Widget.TextView txt;

        public TextBlock(Android.Widget.TextView txt)
        {
            this.txt = txt;
        }

        /// <summary>
        /// With no wrapped view the getter returns null and the setter does nothing.
        /// </summary>
        public string Text
        {
            get { return txt != null ? txt.Text : null; }

            set
            {
                if (txt != null)
                    txt.Text = value;
            }
        }

        /// <summary>
        /// The getter yields the packed ARGB integer as decimal text. The setter takes any string
        /// Color.ParseColor accepts, such as "#FF0000", and skips null, so an unassigned Brushes
        /// value leaves the color unchanged.
        /// </summary>
        public string Foreground
        {
            get { return txt != null ? txt.CurrentTextColor.ToString() : null; }

            set
            {
                if (txt != null && value != null)
                    txt.SetTextColor(Android.Graphics.Color.ParseColor(value));
            }
        }

        public string FontWeight { get; set; }
    }
    
    /// <summary>
    /// Il registry non esiste ed è sostituito con classi custom
    /// </summary>
    [Serializable]
    public class RegistryKey
    {
        /// <summary>
        /// Shared by every instance whatever its subkey. OpenSubKey replaces it with the file's
        /// contents, SetValue and GetValue work on it by value name, and SalvaFile writes it out.
        /// </summary>
        [XmlIgnore]
        static List<RegistryKey> valori = new List<RegistryKey>();
        static string fullPath;

        [XmlAttribute]
        public string Chiave { get; set; }
        [XmlAttribute]
        public string Valore { get; set; }

        #region Privati
        /// <summary>
        /// The settings file sits in the directory of FullPath, not at FullPath itself.
        /// </summary>
        private string GetPath()
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(FullPath), "Impostazioni.dat");
        }

        public static string FullPath
        {
            get
            {
                if (string.IsNullOrEmpty(fullPath))
                    fullPath = TELVIDEX.Ubase.Utility.Funzioni.GetPathLocale();
                return fullPath;
            }
            set { fullPath = value; }
        }

        /// <summary>
        /// XmlManager.Get returns an empty list when the file is missing or unreadable, so a first
        /// run starts empty rather than failing.
        /// </summary>
        private bool LeggiFile()
        {
            var esisto = true;
            try
            {
                valori = TELVIDEX.Ubase.Utility.XmlManager.Get<List<RegistryKey>>(GetPath());
            }
            catch (Exception ex)
            {
                TELVIDEX.Ubase.Utility.ErroreManager.Errore(ex);
                esisto = false;
            }
            return esisto;
        }

        /// <summary>
        /// Entries with an empty name are dropped before saving, so only named values reach the
        /// file.
        /// </summary>
        private bool SalvaFile()
        {
            valori = valori.Where(x => !string.IsNullOrEmpty(x.Chiave)).ToList();
            var esisto = true;
            try
            {
                TELVIDEX.Ubase.Utility.XmlManager.Save<List<RegistryKey>>(GetPath(), valori);
            }
            catch (Exception ex)
            {
                TELVIDEX.Ubase.Utility.ErroreManager.Errore(ex);
                esisto = false;
            }
            return esisto;
        }
        #endregion

        public static RegistryKey CurrentUser
        {
            get { return new RegistryKey(); }
        }

        /// <summary>
        /// Reloads the list from disk first, discarding unsaved SetValue changes. This method never
        /// returns null: an unknown name yields a fresh key with Chiave set, and that key is not
        /// added to the list.
        /// </summary>
        public RegistryKey OpenSubKey(string chiave, bool solaLettura)
        {
            LeggiFile();
            var rk = valori.FirstOrDefault(x => x.Chiave == chiave); ;

            if (rk == null)
                rk = new RegistryKey();
            rk.Chiave = chiave;
           
            return rk;
        }

        internal RegistryKey CreateSubKey(string chiave)
        {
            return OpenSubKey(chiave, false);
        }

        internal void Close()
        {
            SalvaFile();
        }

        /// <summary>
        /// Changes only the in-memory list, and nothing persists until Close. valore must be
        /// non-null because ToString is called on it.
        /// </summary>
        internal void SetValue(string chiave, object valore)
        {
            var rk = RegistryKey.valori.FirstOrDefault(x => x.Chiave == chiave);
            if (rk == null)
            {
                rk = new RegistryKey();
                rk.Chiave = chiave;
                rk.Valore = valore.ToString();
                RegistryKey.valori.Add(rk);
            }
            rk.Valore = valore.ToString();
        }

        /// <summary>
        /// Returns null when no entry has this name.
        /// </summary>
        internal string GetValue(string chiave)
        {
            var rk = RegistryKey.valori.FirstOrDefault(x => x.Chiave == chiave); ;

            if (rk == null)
                rk = new RegistryKey();
            return rk.Valore;
        }
    }
}

namespace System.Windows.Media
{
    public class FontWeights
    {
        public static string Bold { get; set; }
    }

    public class Brushes
    {
        public static string Green { get; set; }
        public static string Red { get; set; }
    }
}
