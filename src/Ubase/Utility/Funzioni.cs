using System;
using System.Linq;
using System.Reflection;
using System.IO;
using Android.Util;
using System.Text;
using System.Threading;
using Android.OS;
using Android.Net;
using Android.Content;

namespace TELVIDEX.Ubase.Utility
{
    public class Funzioni
    {
        /// <summary>
        /// Any exception from the platform query is treated as no network; true only means some
        /// interface is up, not that a host is reachable.
        /// </summary>
        public static bool CheckInternet()
        {
            var result = true;
            try
            {
                result = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            }
            catch
            {
                result = false;
            }            
            return result;
        }

        public static string GetHEX(object valore)
        {
            return Funzioni.GetHEX(valore, 2);
        }

        /// <summary>
        /// Int, long and decimal values become uppercase hex padded to lunghezza digits, e.g. 10
        /// with length 2 gives "0A"; decimals are truncated to long first. Any other value is
        /// turned into text and each character becomes its two-digit character code, except 'F',
        /// which is copied as is, so "A1" gives "4131" while "F1" gives "F31".
        /// </summary>
        public static string GetHEX(object valore, int lunghezza)
        {
            if (valore == null)
            {
                return "FF"; //equivale all'EOF
            }

            if (valore is int || valore is long || valore is decimal)
            {
                return string.Format("{0:X" + lunghezza + "}", valore is decimal ? (long)(decimal)valore : valore);
            }

            var retValue = new StringBuilder();
            string txtValore = valore.ToString();
            foreach (char c in txtValore)
            {
                if (c == 'F')
                {
                    retValue.Append(c);
                }
                else
                {
                    retValue.AppendFormat("{0:X2}", (int)c);
                }
            }

            return retValue.ToString();
        }

        /// <summary>
        /// Builds the application folder under external storage when it is mounted writable,
        /// otherwise under the data directory, and lets the string overload create it.
        /// </summary>
        public static string GetPathLocale()
        {
            var state = global::Android.OS.Environment.ExternalStorageState;

            var directory = "/TELVIDEX/" + Costanti.NomeApplicazione + "/";

            string pathLocale = null;
            if (global::Android.OS.Environment.MediaMounted.Equals(state) && !global::Android.OS.Environment.MediaMountedReadOnly.Equals(state))
            {
                pathLocale = GetPathLocale(global::Android.OS.Environment.GetExternalStoragePublicDirectory(global::Android.OS.Environment.DataDirectory.ToString()) + directory);
            }
            else
            {
                pathLocale = GetPathLocale(global::Android.OS.Environment.DataDirectory.ToString() + directory);
            }

            return pathLocale;
        }

        /// <summary>
        /// Tries to create sub; if that throws, it switches to the user's personal folder with sub
        /// appended and tries once more, ignoring a second failure, so the returned path may not
        /// exist.
        /// </summary>
        public static string GetPathLocale(string sub)
        {
            string pathLocale = sub;

            try
            {
                if (!Directory.Exists(pathLocale))
                {
                    Directory.CreateDirectory(pathLocale);
                }
            }
            catch
            {
                pathLocale = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + sub;
            }

            try
            {
                if (!Directory.Exists(pathLocale))
                {
                    Directory.CreateDirectory(pathLocale);
                }
            }
            catch
            {
            }

            return pathLocale;
        }

        /// <summary>
        /// Busy-waits without yielding the thread: the counter steps by two up to attesa*2000, so
        /// there are about attesa*1000 spin calls, e.g. 0.5 gives 500.
        /// </summary>
        public static void Attendi(double attesa)
        {
            for (int i = 0; i < attesa * 2000; i++, i++)
            {
                Thread.SpinWait(2500);
            }
        }

        /// <summary>
        /// Polls up to five times, sleeping attesa*80 ms each time, and stops early once the stream
        /// is readable and has data; nothing is returned, so callers must still check DataAvailable
        /// themselves.
        /// </summary>
        public static void Attendi(int attesa, System.Net.Sockets.NetworkStream stream)
        {
            for (int j = 0; (stream.DataAvailable == false || stream.CanRead == false) && j < 5; j++)
            {
                Thread.Sleep(attesa * 80);
            }
        }

        /// <summary>
        /// Sums the text as consecutive two-digit hex bytes and returns the low byte of the sum as
        /// two uppercase hex digits, e.g. "0102FF" gives 1+2+255=258, 258%256=2, so "02". A leading
        /// 0xFE character is skipped; the rest must have even length and be valid hex, or Substring
        /// or Parse throws.
        /// </summary>
        public static string CheckSum(string caratteri_senza_Checksum)
        {
            int somma = 0;
            int j = 0;
            string str = string.Empty;
            string check_sum = string.Empty;

            if (caratteri_senza_Checksum[0] == 0xFE)
            {
                j = 1;
            }

            while (j < caratteri_senza_Checksum.Length)
            {
                str = caratteri_senza_Checksum.Substring(j, 2);
                somma += int.Parse(str, System.Globalization.NumberStyles.HexNumber);
                j += 2;
            }

            check_sum = (somma % 256).ToString("X2");

            if (check_sum.Length == 2)
                return check_sum;
            else
            {
                if (check_sum.Length < 2)
                    check_sum = ("0" + check_sum);
                if (check_sum == "0")
                    check_sum = "00";
                return check_sum.Substring(check_sum.Length - 2, 2);
            }
        }

        /// <summary>
        /// The result never exceeds max characters: longer text is cut to max-3 characters plus
        /// "...", so with max 10 "abcdefghijkl" becomes "abcdefg..."; a max below 3 makes Substring
        /// throw for long text.
        /// </summary>
        public static string Tronca(string testo, int max)
        {
            if (string.IsNullOrEmpty(testo))
            {
                return string.Empty;
            }

            if (testo.Length > max)
            {
                return testo.Substring(0, max - 3) + "...";
            }
            else
            {
                return testo;
            }
        }

        public static void CloneProperties(object sorgente, object destinazione)
        {
            Funzioni.CloneProperties(sorgente, destinazione, false);
        }

        public static void CloneProperties(object sorgente, object destinazione, bool skipIdentityField)
        {
            Funzioni.CloneProperties(sorgente, destinazione, skipIdentityField, null);            
        }

        /// <summary>
        /// Copies each writable source property, public or not, into the destination property whose
        /// name matches case-insensitively, so objects of different types can share values. escludi
        /// is a comma-separated list matched exactly and without trimming, so "A, B" excludes "A"
        /// and " B". An error on one property is ignored and the copy continues.
        /// </summary>
        public static void CloneProperties(object sorgente, object destinazione, bool skipIdentityField, string escludi)
        {
            if (sorgente == null || destinazione == null)
            {
                return;
            }

            PropertyInfo[] piSorgente = sorgente.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            PropertyInfo[] piDestinazione = destinazione.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            string[] fieldEscludi = null;
            if (!string.IsNullOrEmpty(escludi))
            {
                fieldEscludi = escludi.Split(',');
            }

            foreach (var sorg in piSorgente.Where(p => p.CanWrite))
            {
                if (fieldEscludi != null && fieldEscludi.Contains(sorg.Name))
                {
                    continue;
                }

                PropertyInfo dest = piDestinazione.FirstOrDefault(x => string.Compare(x.Name, sorg.Name, StringComparison.CurrentCultureIgnoreCase) == 0);
                if (dest != null)
                {
                    try
                    {
                        dest.SetValue(destinazione, sorg.GetValue(sorgente, null), null);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Input with no extension ends up as "." and matches nothing; only the listed lowercase
        /// extensions count.
        /// </summary>
        public static bool IsImmagine(object est)
        {
            var file = est as string;
            if (string.IsNullOrEmpty(file))
            {
                return false;
            }

            var ext = Path.GetExtension(file).ToLower();
            if (!ext.StartsWith("."))
            {
                ext = "." + ext;
            }

            return ext == ".jpg" || ext == ".jpeg" || ext == ".gif" || ext == ".png" || ext == ".bmp" || ext == ".tif" || ext == ".tiff" || ext == ".emz" || ext == ".emf";
        }

        /// <summary>
        /// Values that are neither DateTime nor string reach Parse as null and throw, which yields
        /// false; strings are parsed with the current culture.
        /// </summary>
        public static bool IsDate(object valore)
        {
            if (valore is DateTime)
            {
                return true;
            }

            //.Net 2.0 non prevede l'utilizzo della funzione TryParse
            bool isData = false;
            try
            {
                DateTime.Parse(valore as string);
                isData = true;
            }
            catch
            {
            }

            return isData;
        }

        /// <summary>
        /// Only digit characters pass, so signs, spaces and separators give false, e.g. "-1" or
        /// "1.5".
        /// </summary>
        public static bool IsNumero(object valore)
        {
            string v = (valore as string);
            if (string.IsNullOrEmpty(v))
            {
                return false;
            }

            foreach (char c in v)
            {
                if (!char.IsDigit(c))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsBool(object valore)
        {
            return valore is bool;
        }

        public static bool IsStringa(object valore)
        {
            return valore is string;
        }

        /// <summary>
        /// Looks up a public instance property by exact name; a null object or a missing property
        /// gives null rather than an exception.
        /// </summary>
        public static object GetProprieta(object oggetto, string proprieta)
        {
            if (oggetto == null)
            {
                return null;
            }

            var pi = oggetto.GetType().GetProperty(proprieta);
            if (pi == null)
            {
                return null;
            }

            return pi.GetValue(oggetto, null);
        }

        /// <summary>
        /// The cast unboxes exactly, so asking for long on an int property throws
        /// InvalidCastException; a null object or value gives default(T).
        /// </summary>
        public static T GetProprieta<T>(object oggetto, string proprieta)
        {
            var result = default(T);
            if (oggetto != null)
            {
                object proprietaValore = Funzioni.GetProprieta(oggetto, proprieta);
                if (proprietaValore != null)
                {
                    result = (T)proprietaValore;
                }
            }
            return result;
        }

        /// <summary>
        /// Makes a deep copy through a binary serialization round trip; the object graph must be
        /// marked serializable or Serialize throws.
        /// </summary>
        public static T CloneObject<T>(T sorgente)
        {
            if (sorgente == null)
            {
                return default(T);
            }

            T copia;
            using (var ms = new MemoryStream())
            {
                var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Serialize(ms, sorgente);
                // Rewinds so that Deserialize reads from the start of what was just written.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                copia = (T)bf.Deserialize(ms);
            }
            return copia;
        }

        /// <summary>
        /// Rotates left by one bit, moving bit 7 into bit 0, e.g. 0x81 becomes 0x03.
        /// </summary>
        public static Byte RotateLeft(Byte val)
        {
            Byte highBit = (Byte)(((val & 0x80) == 0x80) ? 0x01 : 0x00);
            val <<= 1;
            val |= highBit;
            return val;
        }

        /// <summary>
        /// Rotates right by one bit, moving bit 0 into bit 7, e.g. 0x81 becomes 0xC0.
        /// </summary>
        public static Byte RotateRight(Byte val)
        {
            Byte rightBit = (Byte)(((val & 0x01) == 0x01) ? 0x80 : 0x00);
            val >>= 1;
            val |= rightBit;
            return val;
        }

        /// <summary>
        /// Expands each hex byte into eight binary digits, e.g. "A5" gives "10100101"; empty input
        /// gives "0", and an odd length throws.
        /// </summary>
        public static string GetBit(string valoreHex)
        {
            if (string.IsNullOrEmpty(valoreHex))
            {
                return "0";
            }

            string str = "";
            for (int i = 0; i < valoreHex.Length; i = i + 2)
            {
                var valore = int.Parse(valoreHex.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                str += Convert.ToString(valore, 2).PadLeft(8, '0');
            }
            return str;
        }

        /// <summary>
        /// Formats with the current culture's short date pattern; when the result is at most ten
        /// characters it splits on '.' or '/', left-pads each part to two digits so "5" becomes
        /// "05", and rejoins the parts with '/'. Longer strings are returned unchanged.
        /// </summary>
        public static string GetDataStringa(DateTime date)
        {
            var date_str = date.ToString("d");
            if (date_str.Length <= 10)
            {
                string[] data = { "", "", "" };
                if (date_str.Contains('.'))
                {
                    data = date_str.Split('.');
                }
                else
                {
                    data = date_str.Split('/');
                }

                for (int i = 0; i < data.Length; i++)
                {
                    var campo = data[i];
                    if (campo.Length < 2)
                    {
                        campo = campo.PadLeft(2, '0');
                        data[i] = campo;
                    }
                }
                date_str = data[0] + "/" + data[1] + "/" + data[2];
            }
            return date_str;
        }

        /// <summary>
        /// Truncates toward zero, e.g. 1 of 3 gives 33; a max of zero returns -1 instead of
        /// dividing.
        /// </summary>
        public static int GetPercentuale(int i, int max)
        {
            if (max == 0)
            {
                return -1;
            }
            return (int)(((decimal)i / (decimal)max) * 100);
        }

        /// <summary>
        /// Reads the first eight bytes of a new random Guid as a 64-bit integer, which may be
        /// negative.
        /// </summary>
        public static long GetGuid()
        {
            var bytes = System.Guid.NewGuid().ToByteArray();
            var guid = BitConverter.ToInt64(bytes, 0);
            return guid;
        }

        /// <summary>
        /// Conversions that map DBNull, and in several methods null or blank text, to a fallback
        /// value.
        /// </summary>
        public class Converter
        {
            public static string ToString(object value)
            {
                return Converter.ToString(value, string.Empty);
            }

            /// <summary>
            /// Non-null values are converted and trimmed; nullValue is returned as given.
            /// </summary>
            public static string ToString(object value, string nullValue)
            {
                if (value is System.DBNull || value == null)
                {
                    return nullValue;
                }
                else
                {
                    return Convert.ToString(value).Trim();
                }
            }

            /// <summary>
            /// The standard conversion is tried first; when it throws, as it does for strings like
            /// "1" or "s", a trimmed "s", "S" or "1" counts as true and anything else as false.
            /// </summary>
            public static bool ToBoolean(object value)
            {
                bool c = false;
                try
                {
                    c = Convert.ToBoolean(value);
                }
                catch
                {
                    //mi sto spacciando per l'utilizzo della cultura italiana
                    var campo = value as string;
                    if (!string.IsNullOrEmpty(campo))
                    {
                        c = campo.Trim() == "s" || campo.Trim() == "S" || campo.Trim() == "1";
                    }
                }
                return c;
            }

            /// <summary>
            /// DBNull, "0" and empty text map to DateTime.MinValue, as does any value that fails
            /// conversion, so MinValue stands for no date. An int or decimal is taken as yyyymmdd,
            /// and the custom format puts slashes after the first four digits and the next two
            /// before parsing.
            /// </summary>
            public static DateTime ToDate(object value)
            {
                if (value is System.DBNull || (value.ToString() == "0") || (value.ToString() == ""))
                {
                    return DateTime.MinValue;
                }
                else if (value is decimal || value is int) //se viene passato nel formato yyyymmdd lo converto in yyyy/mm/dd
                {
                    value = string.Format("{0:####/##/##}", value);
                }

                DateTime ret = DateTime.MinValue;
                try
                {
                    ret = Convert.ToDateTime(value);
                }
                catch
                {
                }
                return ret;
            }

            public static double ToDouble(object value)
            {
                return Funzioni.Converter.ToDouble(value, 0.0);
            }

            public static double ToDouble(object value, double nullValue)
            {
                if (value is System.DBNull)
                {
                    return nullValue;
                }
                else if (string.IsNullOrEmpty(value.ToString().Trim()))
                {
                    return nullValue;
                }
                else
                {
                    return Convert.ToDouble(value);
                }
            }

            public static int ToInt32(object value)
            {
                return Funzioni.Converter.ToInt32(value, 0);
            }

            /// <summary>
            /// Non-enum values are converted through their text, so a fractional value such as 3.5
            /// fails Convert.ToInt32 and returns nullValue instead of rounding.
            /// </summary>
            public static int ToInt32(object value, int nullValue)
            {
                if (value is System.DBNull || value == null)
                {
                    return nullValue;
                }
                else if (string.IsNullOrEmpty(value.ToString().Trim()))
                {
                    return nullValue;
                }
                else if (value is Enum)
                {
                    return (int)value;
                }
                else
                {
                    try
                    {
                        return Convert.ToInt32(value.ToString());
                    }
                    catch
                    {
                        return nullValue;
                    }
                }
            }

            /// <summary>
            /// Missing or blank input gives 0; otherwise conversion errors propagate to the caller.
            /// </summary>
            public static Int64 ToLong(object value)
            {
                if (value is System.DBNull || value == null)
                {
                    return 0;
                }
                else if (string.IsNullOrEmpty(value.ToString().Trim()))
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt64(value);
                }
            }
        }
    }
}
