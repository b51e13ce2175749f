/*
 * Holds CloudString's text values as public static String auto-properties with no initializers.
 * Each slot therefore reads null until some code assigns it, and the last assignment is what every
 * reader in the process then sees.
 */
using System;

namespace TELVIDEX.Ubase.Traduzioni
{
    public class CloudString
    {
        public static String Benvenuti { get; set; }

        public static String ErroreChiave { get; set; }

        public static String ErroreAbilitazione { get; set; }

        public static String MailOggetto { get; set; }

        public static String MailCorpo { get; set; }

        public static String Confermato { get; set; }

        public static String Annulla { get; set; }

        public static String Archivia { get; set; }

        public static String Estrai { get; set; }

        public static String Unlock { get; set; }

        public static String CodiciUsati { get; set; }

        public static String ConfermaPassword { get; set; }

        public static String ErroreSitiMassimi { get; set; }
    }
}
