/*
 * Checks that plugin_betha_rtc reports version "2" and returns one identical web-service URL for
 * both production and homologation through its ref parameters.
 */
using nfsecomum;
using Xunit;

namespace tests
{
    public class VersaoTests
    {
        [Fact]
        public void VersaoEUrlsDaBetha()
        {
            // Typed as IPluginSolucao so both calls go through the interface.
            IPluginSolucao plugin = new plugins.plugin_betha_rtc();
            string versao = "", producao = "", homologacao = "";

            plugin.Versao(ref versao);
            plugin.RetornaURLs(ref producao, ref homologacao);

            Assert.Equal("2", versao);
            Assert.Equal("https://nota-eletronica.betha.cloud/dps/ws", producao);
            Assert.Equal("https://nota-eletronica.betha.cloud/dps/ws", homologacao);
        }
    }
}
