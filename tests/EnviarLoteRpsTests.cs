using System.IO;
using System.Xml;
using Xunit;

namespace tests
{
    public class EnviarLoteRpsTests : ComServidor
    {
        public EnviarLoteRpsTests(ServidorFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void RpsEnviadoRecebeProtocoloGravadoEmControle()
        {
            var envio = NovoRps();
            string numero = envio.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero;

            XmlDocument resposta = Envia(envio);

            Assert.Equal("EnviarLoteRpsResposta", resposta.DocumentElement.LocalName);
            Assert.Equal("1", Valor(resposta, "NumeroLote"));
            Assert.False(string.IsNullOrEmpty(Valor(resposta, "DataRecebimento")));
            string protocolo = Valor(resposta, "Protocolo");
            Assert.Equal(protocolo, File.ReadAllText(Path.Combine("controle", CNPJ + "." + numero + ".1")).Trim());
            XmlDocument dps = servidor.Dps(protocolo);
            Assert.Equal("DPS42042022" + CNPJ + "00001" + numero.PadLeft(15, '0'), dps.GetElementsByTagName("infDPS", "*")[0].Attributes["id"].Value);
            Assert.Equal(numero, Valor(dps, "infDPS/nDPS"));
            Assert.Equal("1", Valor(dps, "infDPS/serie"));
        }
    }
}
