/*
 * Builds cancellation requests from the CancelarNfse.xml sample, turns them into events with
 * plugin_betha_rtc's V100 and V101 converters, and checks the serialized fields. Pedido sets the
 * environment code, the author's CPF or CNPJ and the cancel code on the sample. Escreve
 * round-trips each event through XmlSerializer into an XmlDocument so the asserts can read it with
 * namespace wildcards. No server is contacted, so the class takes no fixture and reaches
 * ComServidor's static helpers through the using static.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using nfsecomum;
using nfsetipos;
using Xunit;
using static tests.ComServidor;

namespace tests
{
    // The cancel events in layouts 1.00 and 1.01, as XmlSerializer writes them.
    public class EventoCancelamentoTests
    {
        /// <summary>
        /// The 50-character note key given to both converters; both Id attributes are built around
        /// it.
        /// </summary>
        private const string CHAVE = "42042022212345678000195000000000000126120000000012";

        private static BeltaroCancelarNfseEnvio Pedido(string ambiente, string documento, ItemChoiceType tipo, int codigo)
        {
            var envio = Amostra<BeltaroCancelarNfseEnvio>("CancelarNfse.xml");
            envio.Ambiente = ambiente;
            // ItemElementName decides whether Item is written as CPF or CNPJ, which in turn
            // selects CPFAutor or CNPJAutor in the event.
            envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj = new tcCpfCnpj { Item = documento, ItemElementName = tipo };
            envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento = codigo;
            return envio;
        }

        private static XmlElement Escreve<T>(T evento)
        {
            var texto = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(texto, evento);
            var doc = new XmlDocument();
            doc.LoadXml(texto.ToString());
            // Both converters must produce events in this namespace, so a wrong namespace fails
            // every test here.
            Assert.Equal("http://www.betha.com.br/e-nota-dps", doc.DocumentElement.NamespaceURI);
            return doc.DocumentElement;
        }

        [Fact]
        public void EventoV100ComCnpjEErroNaEmissao()
        {
            var plugin = new plugins.plugin_betha_rtc();

            XmlElement evento = Escreve(plugin.ConverteCancelarNfseEnvioV100(Pedido("H", "12345678000195", ItemChoiceType.CNPJ, 1), CHAVE));

            Assert.Equal("evento", evento.LocalName);
            Assert.Equal("1.01", evento.GetAttribute("versao"));
            XmlElement infEvento = (XmlElement)evento.GetElementsByTagName("infEvento", "*")[0];
            Assert.Equal("EVT" + CHAVE + "101101001", infEvento.GetAttribute("Id"));
            Assert.Equal("2", Valor(evento, "ambGer"));
            Assert.Equal("001", Valor(evento, "nSeqEvento"));
            Assert.Equal("0", Valor(evento, "nDFe"));
            XmlElement infPedReg = (XmlElement)evento.GetElementsByTagName("infPedReg", "*")[0];
            Assert.Equal("PRE" + CHAVE + "101101001", infPedReg.GetAttribute("Id"));
            Assert.Equal("2", Valor(infPedReg, "tpAmb"));
            Assert.Equal("12345678000195", Valor(infPedReg, "CNPJAutor"));
            Assert.Equal(CHAVE, Valor(infPedReg, "chNFSe"));
            Assert.Equal("001", Valor(infPedReg, "nPedRegEvento"));
            Assert.Equal("Cancelamento de NFS-e", Valor(infPedReg, "e101101/xDesc"));
            // Cancel code 1 is written as two digits, "01", and paired with its text in xMotivo.
            Assert.Equal("01", Valor(infPedReg, "cMotivo"));
            Assert.Equal("1 - Erro na Emissão", Valor(infPedReg, "xMotivo"));
        }

        [Fact]
        public void EventoV101ComCpfEServicoNaoPrestado()
        {
            var plugin = new plugins.plugin_betha_rtc();

            XmlElement evento = Escreve(plugin.ConverteCancelarNfseEnvioV101(Pedido("P", "12345678909", ItemChoiceType.CPF, 2), CHAVE));

            Assert.Equal("evento", evento.LocalName);
            Assert.Equal("1.01", evento.GetAttribute("versao"));
            XmlElement infEvento = (XmlElement)evento.GetElementsByTagName("infEvento", "*")[0];
            // V101 drops the "001" suffix from both Ids, writes nDFSe instead of nDFe and omits
            // nPedRegEvento.
            Assert.Equal("EVT" + CHAVE + "101101", infEvento.GetAttribute("Id"));
            Assert.Equal("0", Valor(evento, "nDFSe"));
            Assert.Null(Valor(evento, "nDFe"));
            XmlElement infPedReg = (XmlElement)evento.GetElementsByTagName("infPedReg", "*")[0];
            Assert.Equal("PRE" + CHAVE + "101101", infPedReg.GetAttribute("Id"));
            Assert.Equal("1", Valor(infPedReg, "tpAmb"));
            Assert.Equal("12345678909", Valor(infPedReg, "CPFAutor"));
            Assert.Null(Valor(infPedReg, "nPedRegEvento"));
            Assert.Equal("Cancelamento de NFS-e", Valor(infPedReg, "xDesc"));
            Assert.Equal("02", Valor(infPedReg, "cMotivo"));
            Assert.Equal("2 - Serviço não Prestado", Valor(infPedReg, "xMotivo"));
        }
    }
}
