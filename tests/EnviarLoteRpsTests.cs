/*
 * Sends RPS batches through the shared server fixture and checks the reply, the protocol written
 * under "controle" and the DPS the server holds for that protocol. The second test puts two RPS in
 * one batch and checks that the DPS id, the "lotes" file and the replaced-note key follow the
 * second RPS's own series and number.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace tests
{
    public class EnviarLoteRpsTests : ComServidor
    {
        /// <summary>
        /// Hands the fixture to ComServidor, whose servidor, plugin and helpers every test here
        /// uses.
        /// </summary>
        public EnviarLoteRpsTests(ServidorFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void RpsEnviadoRecebeProtocoloGravadoEmControle()
        {
            var envio = NovoRps();
            // Read before sending, because the control file name and the expected DPS id are built
            // from it.
            string numero = envio.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero;

            XmlDocument resposta = Envia(envio);

            Assert.Equal("EnviarLoteRpsResposta", resposta.DocumentElement.LocalName);
            Assert.Equal("1", Valor(resposta, "NumeroLote"));
            Assert.False(string.IsNullOrEmpty(Valor(resposta, "DataRecebimento")));
            string protocolo = Valor(resposta, "Protocolo");
            // The protocol lands in controle/<CNPJ>.<numero>.1; Trim tolerates surrounding
            // whitespace in the file.
            Assert.Equal(protocolo, File.ReadAllText(Path.Combine("controle", CNPJ + "." + numero + ".1")).Trim());
            XmlDocument dps = servidor.Dps(protocolo);
            // Worked example: numero "42" gives "DPS42042022" + CNPJ + "00001" +
            // "000000000000042", the series "1" padded to five digits.
            Assert.Equal("DPS42042022" + CNPJ + "00001" + numero.PadLeft(15, '0'), dps.GetElementsByTagName("infDPS", "*")[0].Attributes["id"].Value);
            Assert.Equal(numero, Valor(dps, "infDPS/nDPS"));
            Assert.Equal("1", Valor(dps, "infDPS/serie"));
        }

        [Fact]
        public void LoteComDoisRpsIdentificaCadaDpsPeloProprioRps()
        {
            var envio = NovoRps();
            var segundo = NovoRps().EnviarLoteRpsEnvio.LoteRps.ListaRps[0];
            envio.EnviarLoteRpsEnvio.LoteRps.ListaRps = new[] { envio.EnviarLoteRpsEnvio.LoteRps.ListaRps[0], segundo };
            // QuantidadeRps is set by hand to match the two-item list.
            envio.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps = 2;
            var rps = segundo.InfDeclaracaoPrestacaoServico.Rps;
            rps.IdentificacaoRps.Serie = "2";
            rps.RpsSubstituido = new nfsetipos.tcIdentificacaoRps { Numero = "1", Serie = "1", Tipo = 1 };
            segundo.InfDeclaracaoPrestacaoServico.Servico.chNFSubstituida = "42042022212345678000195000000000000126120000000012";

            XmlDocument dps = servidor.Dps(Valor(Envia(envio), "Protocolo"));

            // Series "2" shows up as "00002".
            string id = "DPS42042022" + CNPJ + "00002" + rps.IdentificacaoRps.Numero.PadLeft(15, '0');
            Assert.Equal(id, dps.GetElementsByTagName("infDPS", "*")[0].Attributes["id"].Value);
            // The id is also written to lotes/<CNPJ>/<numero>.2.1, with the series in the name.
            Assert.Equal(id, File.ReadAllText(Path.Combine("lotes", CNPJ, rps.IdentificacaoRps.Numero + ".2.1")).Trim());
            Assert.Equal("42042022212345678000195000000000000126120000000012", Valor(dps, "subst/chSubstda"));
        }
    }
}
