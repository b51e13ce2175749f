/*
 * Static console logger driven by shared properties: every Write overload forwards to the
 * three-argument one. That overload prints only when Abilitato is set and drops lines flagged
 * soloSeEsteso unless Tipo is Esteso. It writes a timestamped line to the console only when
 * OutputConsole is true. All settings are static and shared by every caller.
 */
using System;
using Android.OS;
using System.Diagnostics;

namespace TELVIDEX.Ubase.Utility
{
    public class LogManager
    {
        public static bool Abilitato { get; set; }

        public static TipoLog Tipo { get; set; }

        private static string nome;

        /// <summary>
        /// Returns a fixed default name whenever the stored name is null or empty, including after
        /// it has been set to empty.
        /// </summary>
        public static string Nome
        {
            get
            {
                if (string.IsNullOrEmpty(nome))
                {
                    nome = "TELVIDEX.Ubase2";
                }
                return nome;
            }
            set
            {
                nome = value;
            }
        }

        public static bool OutputConsole { get; set; }

        public static void Write(string testo)
        {
            LogManager.Write(testo, false);
        }

        /// <summary>
        /// Only the message and stack trace are logged, not inner exceptions, and the line is
        /// written even when Tipo is not Esteso.
        /// </summary>
        public static void Write(Exception ex)
        {
            LogManager.Write("ERRORE: " + ex.Message + "\r\n" + ex.StackTrace);
        }

        public static void Write(string testo, bool soloSeEsteso)
        {
            LogManager.Write(testo, soloSeEsteso, false);
        }

        public static void Write(string testo, bool soloSeEsteso, bool sottolinea)
        {
            if (!LogManager.Abilitato)
            {
                return;
            }

            var print = true;
            if (soloSeEsteso)
            {
                print = LogManager.Tipo == LogManager.TipoLog.Esteso;
            }

            if (print)
            {
                // The timestamp has millisecond precision and is separated from the text by a tab.
                var linea = string.Format("{0}\t{1}", DateTime.Now.ToString("dd/MM/yyy HH:mm:ss:fff"), testo);
                // Console write errors are swallowed so logging does not interrupt the caller.
                try
                {
                    if (LogManager.OutputConsole)
                    {
                        Console.WriteLine(linea);
                    }
                }
                catch
                {
                }
            }
        }

        public enum TipoLog
        {
            Normale,
            Esteso
        }
    }
}
