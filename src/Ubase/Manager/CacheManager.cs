/*
 * Keeps a process-wide list of entity objects that have already been loaded, so callers can ask
 * whether an object still needs reading. Letto records an object, IsDaLeggere checks for it and
 * Rimuovi drops a Scheda. All three use Cerca as their shared lookup.
 */
using System.Linq;

namespace TELVIDEX.Ubase.Manager
{
    public class CacheManager
    {   //lista degli oggetti per velocizzare la configurazione troppi accessi al database
        static System.Collections.Generic.List<TELVIDEX.Ubase.Entita.OggettoBase> oggetti = new System.Collections.Generic.List<TELVIDEX.Ubase.Entita.OggettoBase>();

        public static void Letto(TELVIDEX.Ubase.Entita.OggettoBase item)
        {
            if (item == null)
                return;

            // The timestamp is set on the incoming object, which is the one stored, so the cached
            // entry always carries the latest read time.
            item.SysUltimaLettura = System.DateTime.Now;
            //oggetto già in cache
            var o = Cerca(item);
            // Removing the old entry before adding keeps at most one entry per key, with the
            // newest object placed at the end of the list.
            if (o != null)
                oggetti.Remove(o);

            oggetti.Add(item);
        }

        public static bool IsDaLeggere(TELVIDEX.Ubase.Entita.OggettoBase item)
        {
            if (item == null)
                return false;

            return (Cerca(item) == null);
        }

        static TELVIDEX.Ubase.Entita.OggettoBase Cerca(TELVIDEX.Ubase.Entita.OggettoBase item)
        {
            // This matches on the short type name plus ID, so types with the same name in
            // different namespaces share keys.
            TELVIDEX.Ubase.Entita.OggettoBase l = oggetti.FirstOrDefault(x => x.GetType().Name == item.GetType().Name && x.ID == item.ID);

            // For a Scheda the ID alone is not enough. A second search also requires the same
            // Impianto ID, so Scheda 3 of Impianto 1 does not match Scheda 3 of Impianto 2. If
            // that search throws, the first match is kept.
            if (l != null && item.GetType() == typeof(TELVIDEX.Ubase.Entita.Scheda))
            {
                try
                {
                    l = oggetti.FirstOrDefault(x => x is TELVIDEX.Ubase.Entita.Scheda && ((TELVIDEX.Ubase.Entita.Scheda)item).Impianto.ID == ((TELVIDEX.Ubase.Entita.Scheda)x).Impianto.ID && x.ID == item.ID);
                }
                catch
                {
                }
            }
            return l;
        }

        public static void Clear()
        {
            oggetti.Clear();
        }

        public static void Rimuovi(TELVIDEX.Ubase.Entita.Scheda s)
        {
            var i = Cerca(s);
            if (i != null)
                oggetti.Remove(i);
        }
    }
}
