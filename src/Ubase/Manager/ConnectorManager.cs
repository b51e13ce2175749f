/*
 * Keeps a process-wide registry of channel connectors. GetAll lazily builds a prototype list
 * holding one Bluetooth and one TCP connector, each with a new Guid. Get creates a separate
 * connector for each site, keyed by Uri and channel type, from the matching prototype's type. The
 * BlueTooth, RS485 and TCP properties cache the prototype of their type and load its stored
 * settings through StorageManager.GetInfo. Attivo picks the current connector (Bluetooth by
 * default) and receives the progress of every per-site connector, while Unload disconnects and
 * empties the registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVIDEX.Android.BlueTooth;
using TELVIDEX.Android.TCP;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.IConnector;

namespace TELVIDEX.Ubase.Manager
{
    public class ConnectorManager
    {
        /// <summary>
        /// Prototype connectors, at most one per channel type; Get only reads their runtime types
        /// and never hands them out.
        /// </summary>
        private static List<IImpiantoConnector> disponibili = new List<IImpiantoConnector>();
        /// <summary>
        /// Per-site connectors keyed by Uri, a dash and the channel type's enum name, so Uri "X" on
        /// TCP gives "X-TCP"; the dictionary is also the lock object.
        /// </summary>
        private static Dictionary<String, IImpiantoConnector> attivi = new Dictionary<String, IImpiantoConnector>();
        /// <summary>
        /// Set by Load or the setter; while null the getter falls back to BlueTooth and stores it.
        /// </summary>
        private static IImpiantoConnector attivo;
        private static IImpiantoConnector bt = null;
        private static IImpiantoConnector rs485 = null;
        private static IImpiantoConnector tcp = null;

        public static IEnumerable<IImpiantoConnector> GetAll()
        {
            // An empty list is rebuilt, which also happens after Unload clears it, and every
            // rebuild gives the prototypes new Guids.
            if (disponibili == null || disponibili.Count == 0)
            {
                disponibili = new List<IImpiantoConnector>();
                disponibili.Add(new TELVIDEX.Android.BlueTooth.BlueToothConnector() { ID = Guid.NewGuid() });
                disponibili.Add(new TELVIDEX.Android.TCP.TcpConnector() { ID = Guid.NewGuid() });
            }

            return disponibili;
        }

        public static IImpiantoConnector Get(Scheda s)
        {
            // A Scheda whose Impianto is null gives null through the overload below.
            return Get(s.Impianto);
        }

        /// <summary>
        /// Returns one shared connector per site Uri and channel type, creating it on first
        /// request. A site with no Uri, or on a channel type with no prototype, gets null.
        /// </summary>
        public static IImpiantoConnector Get(Impianto i)
        {
            if (i == null || String.IsNullOrEmpty(i.Uri))
                return null;

            string tipoagg = string.Concat(i.Uri, "-", i.TipoConnettore);
            // Called only so that disponibili is filled before the Any check reads it.
            GetAll();
            if (!disponibili.Any(x => x.Tipo == i.TipoConnettore))
                return null;
            // The check, the add and the read take one lock, so two threads asking for the same
            // site get the same connector.
            lock (attivi)
            {
                // With a non-empty Uri the key is never empty, so only ContainsKey decides whether
                // a connector is created.
                if (string.IsNullOrEmpty(tipoagg) || !attivi.ContainsKey(tipoagg))
                {
                    // A new instance of the prototype's type, so the prototypes in disponibili are
                    // never handed out for a site.
                    IImpiantoConnector nuovo = (IImpiantoConnector)Activator.CreateInstance(disponibili.FirstOrDefault(x => x.Tipo == i.TipoConnettore).GetType());
                    // Attivo is read when the event fires, not when it is wired, so progress goes
                    // to whichever connector is current at that moment.
                    nuovo.Progress += delegate(Impianto impianto, int val, int max, string str) { Attivo.RaiseProgress(impianto, val, max, str); };

                    attivi[tipoagg] = nuovo;
                }

                return attivi[tipoagg];
            }
        }

        public static IImpiantoConnector Attivo
        {
            get
            {
                if (attivo == null)
                    attivo = BlueTooth;

                return attivo;
            }
            set
            {
                attivo = value;
            }
        }

        public static IImpiantoConnector BlueTooth
        {
            get
            {
                if (bt == null)
                {
                    // FirstOrDefault gives null when no prototype has this type; the field then
                    // stays null and the lookup runs again on the next read.
                    bt = GetAll().FirstOrDefault(x => x.Tipo == TipoConnettore.BlueTooth);
                    GetImpostazioni(bt);
                }

                return bt;
            }
        }

        public static IImpiantoConnector RS485
        {
            get
            {
                if (rs485 == null)
                {
                    rs485 = GetAll().FirstOrDefault(x => x.Tipo == TipoConnettore.RS485);
                    GetImpostazioni(rs485);
                }
                return rs485;
            }
        }

        public static IImpiantoConnector TCP
        {
            get
            {
                if (tcp == null)
                {
                    tcp = GetAll().FirstOrDefault(x => x.Tipo == TipoConnettore.TCP);
                    GetImpostazioni(tcp);
                }
                return tcp;
            }
        }

        public static void Unload()
        {
            // One exception from any Disconnetti is swallowed and skips the clears that follow it;
            // bt, rs485, tcp and attivo keep their instances either way.
            lock (attivi)
            {
                try
                {
                    foreach (var c in attivi)
                        c.Value.Disconnetti();

                    disponibili.Clear();
                    attivi.Clear();
                }
                catch { }
            }
        }

        /// <summary>
        /// Removes the site's connector from the registry without disconnecting it, so the next Get
        /// for that site creates a new one.
        /// </summary>
        public static void Unload(Impianto impianto)
        {
            if (impianto == null)
                return;

            string chiave = string.Concat(impianto.Uri, "-", impianto.TipoConnettore);
            lock (attivi)
            {
                if (attivi.ContainsKey(chiave))
                {
                    attivi[chiave] = null;
                    attivi.Remove(chiave);
                }
            }
        }

        public static void Load(TipoConnettore t)
        {
            switch (t)
            {
                case TipoConnettore.BlueTooth: attivo = BlueTooth; break;
                case TipoConnettore.RS485: attivo = RS485; break;
                case TipoConnettore.TCP: attivo = TCP; break;
                // WAN and WiFi leave the current connector unchanged.
                case TipoConnettore.WAN:
                case TipoConnettore.WiFi: break;
            }
        }

        public static void SalvaImpostazioni()
        {
            // Reading each property may first build the prototype and load its stored settings;
            // channel types without a connector are skipped.
            if (BlueTooth != null)
                StorageManager.Salva(BlueTooth.Impostazioni);
            if (RS485 != null)
                StorageManager.Salva(RS485.Impostazioni);
            if (TCP != null)
                StorageManager.Salva(TCP.Impostazioni);
        }

        public static void GetImpostazioni(IImpiantoConnector connettore)
        {
            if (connettore == null)
                return;

            // Stored settings replace the connector's own only when GetInfo returns a saved record
            // with a MAC; otherwise the current ones stay.
            var impostazioni = StorageManager.GetInfo(connettore.Tipo);
            if (impostazioni != null)
                connettore.Impostazioni = impostazioni;
        }
    }
}
