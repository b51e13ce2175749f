using System.Linq;
using TELVIDEX.Andorid.Ubase.UI.ViewModel;
using Xunit;

namespace TELVIDEX.Tests
{
    [Collection("Schermo")]
    public class DiscoveryTcpTests
    {
        [Fact]
        public void DiscoveryOnTheSitePageAddsTheInstallationWithItsBoards()
        {
            using (var dispositivo = new Dispositivo())
            using (var schermo = new Schermo())
            {
                var impianto = dispositivo.ApriImpianto(schermo.Host);

                Assert.Contains("activity: ImpiantoCorrentePage", impianto);
                Assert.Contains("schedeListView ListView (2 rows)", impianto);
                Assert.Contains("idEsteso TextView \"[000] \"", impianto);
                Assert.Contains("idEsteso TextView \"[001] \"", impianto);
                Assert.Contains("centrale_btn Button", impianto);

                // a stored installation whose board list is missing takes the boards found as its own
                var memorizzato = ModelsManager.SitoModel.ItemCorrente.Impianti.Single();
                schermo.Host.Run("back");
                // With Schede null, the second Discovery must assign the boards it finds and point
                // each of them back at this installation.
                memorizzato.Schede = null;
                schermo.Host.Run("tap discoveryButton");
                // Waits until the button reads Discovery again, which is the same text
                // ApriImpianto waits for once a search ends.
                Dispositivo.Attendi(schermo.Host, "discoveryButton Button \"Discovery\"\n");
                Assert.Equal(2, memorizzato.Schede.Count);
                Assert.All(memorizzato.Schede, s => Assert.Same(memorizzato, s.Impianto));
            }
        }
    }
}
