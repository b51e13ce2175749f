/*
 * Keeps IngressiUscite's texts as public static String auto-properties; each is null until
 * assigned and, once set, is shared by all code in the process.
 */
using System;

namespace TELVIDEX.Ubase.Traduzioni
{
    public class IngressiUscite
    {
        public static String Pedonale { get; set; }

        public static String StartEsterno { get; set; }

        public static String StartInterno { get; set; }

        public static String Timer { get; set; }

        public static String Open { get; set; }

        public static String Close { get; set; }

        public static String Sirena { get; set; }

        public static String LuceCortesia { get; set; }

        public static String ElettroSerratura { get; set; }

        public static String Preriscaldo { get; set; }

        /// <summary>
        /// outputrele1 to outputrele3 start with a lower-case letter; C# member names are
        /// case-sensitive, so a reference, or a reflection lookup with default binding flags, must
        /// spell them exactly this way.
        /// </summary>
        public static String outputrele1 { get; set; }

        public static String outputrele2 { get; set; }

        public static String outputrele3 { get; set; }

        public static String QtaAusiliaria1 { get; set; }

        public static String QtaAusiliaria2 { get; set; }

        public static String Semaforo1 { get; set; }

        public static String Semaforo2 { get; set; }

        public static String Phot { get; set; }

        public static String PhotOpen { get; set; }

        public static String PhotClose { get; set; }

        public static String FaultPhot { get; set; }

        public static String FaultPhotOpen { get; set; }

        public static String FaultPhotClose { get; set; }

        public static String Lampeggiante { get; set; }

        public static String SwO1 { get; set; }

        public static String SwC1 { get; set; }

        public static String SwO2 { get; set; }

        public static String SwC2 { get; set; }

        public static String ExpI1 { get; set; }

        public static String ExpI2 { get; set; }

        /// <summary>
        /// IC1 to IC4, Safe1 to Safe6 and Fault1 to Fault6 are separate properties, not arrays.
        /// Picking one from a number means naming it directly or building the name for reflection:
        /// "Safe" + 3 finds Safe3, while "Safe" + 7 finds no property and GetProperty returns null.
        /// </summary>
        public static String IC1 { get; set; }

        public static String IC2 { get; set; }

        public static String IC3 { get; set; }

        public static String IC4 { get; set; }

        public static String Safe1 { get; set; }

        public static String Safe2 { get; set; }

        public static String Safe3 { get; set; }

        public static String Safe4 { get; set; }

        public static String Safe5 { get; set; }

        public static String Safe6 { get; set; }

        public static String Fault1 { get; set; }

        public static String Fault2 { get; set; }

        public static String Fault3 { get; set; }

        public static String Fault4 { get; set; }

        public static String Fault5 { get; set; }

        public static String Fault6 { get; set; }

        public static String FaultBar { get; set; }

        public static String Allarme { get; set; }

        public static String VSafe { get; set; }

        /// <summary>
        /// Start and Stop, like Open, Close, Pedonale, Allarme, StartEsterno and StartInterno
        /// above, share their names with properties of Testi but are separate storage: assigning
        /// one never changes the other.
        /// </summary>
        public static String Start { get; set; }

        public static String Stop { get; set; }
    }
}
