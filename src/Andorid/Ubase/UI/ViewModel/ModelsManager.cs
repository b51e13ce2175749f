/*
 * Holds one instance of each view model that the pages share, built by the static constructor the
 * first time any member of ModelsManager is touched. Only the cloud model is started there. The
 * discovery model's timer stays stopped until its Avvia is called.
 */
using TELVIDEX.Ubase.UI.ViewModel;

namespace TELVIDEX.Andorid.Ubase.UI.ViewModel
{
    /// <summary>
    /// The view models shared by every page of the app.
    /// </summary>
    public static class ModelsManager
    {
        static ModelsManager()
        {
            SitoModel = new SitoViewModel();
            UProgModel = new UProgViewModel();
            DiagnosticaModel = new DiagnosticaViewModel();
            DiscoveryModel = new DiscoveryViewModel();
            CloudModel = new CloudViewModel();
            CloudModel.Avvia();
        }

        public static SitoViewModel SitoModel { get; private set; }

        public static UProgViewModel UProgModel { get; private set; }

        public static CloudViewModel CloudModel { get; private set; }

        public static DiagnosticaViewModel DiagnosticaModel { get; private set; }

        public static DiscoveryViewModel DiscoveryModel { get; private set; }
    }
}
