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
            }
        }
    }
}
