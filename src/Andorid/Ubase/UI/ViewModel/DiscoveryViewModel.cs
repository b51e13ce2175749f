using System.Timers;
using TELVIDEX.Android.Managers;

namespace TELVIDEX.Andorid.Ubase.UI.ViewModel
{
    /// <summary>
    /// Background discovery of the U-Prog: while it runs and no board command is busy, the
    /// programmer is pinged so that its connection state stays current.
    /// </summary>
    public class DiscoveryViewModel
    {
        // 10000 ms, as the header's U-Prog icon refresh.
        readonly Timer timer = new Timer(10000);

        public DiscoveryViewModel()
        {
            timer.Elapsed += (o, e) => Discovery();
        }

        /// <summary>
        /// True while a page talks to a board; the background work skips its turn.
        /// </summary>
        public bool CommandBusy { get; set; }

        public void Avvia()
        {
            if (ImpostazioniManager.Impostazioni.BackgroundDiscovery)
                timer.Start();
        }

        public void Arresta()
        {
            timer.Stop();
        }

        private void Discovery()
        {
            if (CommandBusy || !ImpostazioniManager.Impostazioni.UProgDiscovery)
                return;
            ModelsManager.UProgModel.Ping();
        }
    }
}
