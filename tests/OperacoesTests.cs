/*
 * Drives consultation and cancellation through the plugin against the fixture's server. The three
 * request helpers load a sample, set the one field under test, call the plugin with an empty ref
 * string it fills with the reply, and parse that reply. Tests first send an RPS with Envia, so the
 * server and the "controle" folder hold its protocol. They then consult by protocol or by RPS
 * number and cancel the note found. Other tests check refusals for an unknown protocol, another
 * municipality, a second cancel and a missing key, plus two operations that answer only with a
 * message.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using nfsecomum;
using Xunit;

namespace tests
{
    // Consultations and cancellation through IPluginSolucao against the Betha stand-in.
    public class OperacoesTests : ComServidor
    {
        public OperacoesTests(ServidorFixture fixture) : base(fixture)
        {
        }

        private XmlDocument ConsultaLote(string protocolo)
        {
            var envio = Amostra<BeltaroConsultarLoteRpsEnvio>("ConsultarLoteRps.xml");
            envio.ConsultarLoteRpsEnvio.Protocolo = protocolo;
            string resposta = "";
            plugin.BeltaroConsultarLoteRps(envio, servidor.Url, null, ref resposta);
            return Xml(resposta);
        }

        private XmlDocument ConsultaRps(string numero)
        {
            var envio = Amostra<BeltaroConsultarNfseRpsEnvio>("ConsultarNfseRps.xml");
            envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = numero;
            string resposta = "";
            plugin.BeltaroConsultarNfseRps(envio, servidor.Url, null, ref resposta);
            return Xml(resposta);
        }

        /// <summary>
        /// The url is a parameter so one test can pass an empty one.
        /// </summary>
        private XmlDocument Cancela(string numeroNota, string url)
        {
            var envio = Amostra<BeltaroCancelarNfseEnvio>("CancelarNfse.xml");
            envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = numeroNota;
            string resposta = "";
            plugin.BeltaroCancelarNfse(envio, url, null, ref resposta);
            return Xml(resposta);
        }

        private static string Numero(BeltaroEnviarLoteRpsEnvio envio)
        {
            // Same path as the number used in EnviarLoteRpsTests, always the first RPS of the
            // batch.
            return envio.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero;
        }

        // The ListaNfse carries the stand-in's note number and key for the RPS sent.
        private static string ConfereNfse(XmlDocument resposta, string numeroRps)
        {
            string numeroNota = Valor(resposta, "ListaNfse/InfNfse/Numero");
            string chave = Valor(resposta, "ListaNfse/InfNfse/CodigoVerificacao");
            Assert.Equal(50, chave.Length);
            // Worked example: note "7" must give a key starting with the prefix, CNPJ and
            // "0000000000007", the note padded to 13 digits.
            Assert.StartsWith("420420222" + CNPJ + numeroNota.PadLeft(13, '0'), chave);
            Assert.Equal(numeroRps, Valor(resposta, "ListaNfse/IdentificacaoRps/Numero"));
            Assert.Equal("1", Valor(resposta, "ListaNfse/IdentificacaoRps/Serie"));
            // Returned so callers can find the control file named after the note.
            return numeroNota;
        }

        [Fact]
        public void ConsultaPorProtocoloDevolveNfseEGravaChave()
        {
            var envio = NovoRps();
            string protocolo = Valor(Envia(envio), "Protocolo");

            XmlDocument resposta = ConsultaLote(protocolo);

            Assert.Equal("ConsultarLoteRpsResposta", resposta.DocumentElement.LocalName);
            Assert.Equal("4", Valor(resposta, "Situacao"));
            string numeroNota = ConfereNfse(resposta, Numero(envio));
            // The lot consult stores the note's key in controle/<CNPJ>.<numeroNota>, the file a
            // later cancel depends on.
            Assert.Equal(Valor(resposta, "CodigoVerificacao"), File.ReadAllText(Path.Combine("controle", CNPJ + "." + numeroNota)).Trim());
        }

        [Fact]
        public void ConsultaPorProtocoloRecusada()
        {
            string protocolo = Valor(Envia(NovoRps()), "Protocolo");

            XmlDocument desconhecido = ConsultaLote("999999");
            // Switching the municipality code after the send makes the same protocol come back
            // with E006 and no ListaNfse.
            Configura("codigoIbge=4300000");
            XmlDocument outroMunicipio = ConsultaLote(protocolo);

            Assert.Equal("3", Valor(desconhecido, "Situacao"));
            Assert.Equal("E004", Valor(desconhecido, "ListaMensagemRetorno/Codigo"));
            Assert.Equal("3", Valor(outroMunicipio, "Situacao"));
            Assert.Equal("E006", Valor(outroMunicipio, "ListaMensagemRetorno/Codigo"));
            Assert.Null(Valor(outroMunicipio, "ListaNfse"));
        }

        [Fact]
        public void ConsultaPorRpsUsaProtocoloGravadoNoEnvio()
        {
            var envio = NovoRps();
            Envia(envio);

            XmlDocument resposta = ConsultaRps(Numero(envio));
            XmlDocument naoEnviado = ConsultaRps("999999");

            Assert.Equal("ConsultarNfseRpsResposta", resposta.DocumentElement.LocalName);
            // Unlike the lot consult, this reply carries no Situacao.
            Assert.Null(Valor(resposta, "Situacao"));
            ConfereNfse(resposta, Numero(envio));
            Assert.Equal("E004", Valor(naoEnviado, "ListaMensagemRetorno/Codigo"));
            Assert.Null(Valor(naoEnviado, "ListaNfse"));
        }

        [Fact]
        public void CancelamentoDeNotaConsultadaERecusaDoSegundo()
        {
            string numeroNota = Valor(ConsultaLote(Valor(Envia(NovoRps()), "Protocolo")), "Numero");

            // The event's time is UTC whatever the machine's zone.
            string zona = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "America/Sao_Paulo");
            // ClearCachedData makes TimeZoneInfo reread TZ; the finally block restores the
            // previous zone and clears the cache again even if Cancela throws.
            TimeZoneInfo.ClearCachedData();
            XmlDocument resposta;
            try
            {
                resposta = Cancela(numeroNota, servidor.Url);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zona);
                TimeZoneInfo.ClearCachedData();
            }
            // Cancelling the same note twice is refused with E008 and no RetCancelamento.
            XmlDocument segundo = Cancela(numeroNota, servidor.Url);

            Assert.Equal("CancelarNfseResposta", resposta.DocumentElement.LocalName);
            Assert.Equal(numeroNota, Valor(resposta, "RetCancelamento/IdentificacaoNfse/Numero"));
            Assert.Equal(CNPJ, Valor(resposta, "RetCancelamento/CpfCnpj/Cnpj"));
            Assert.Equal("12345", Valor(resposta, "RetCancelamento/InscricaoMunicipal"));
            Assert.Equal("4204202", Valor(resposta, "RetCancelamento/CodigoMunicipio"));
            // AdjustToUniversal brings the returned time to UTC; the next line requires it to be
            // no later than now and at most one minute old.
            DateTime dataHora = DateTime.Parse(Valor(resposta, "RetCancelamento/DataHora"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
            Assert.InRange(DateTime.UtcNow - dataHora, TimeSpan.Zero, TimeSpan.FromMinutes(1));
            Assert.Null(Valor(segundo, "RetCancelamento"));
            Assert.Equal("E008", Valor(segundo, "ListaMensagemRetorno/Codigo"));
        }

        [Fact]
        public void CancelamentoSemChaveNaoChamaOServidor()
        {
            // An empty URL: any call to a server would throw.
            XmlDocument resposta = Cancela("777", "");

            // E99 with this text comes back although the URL is empty, so the missing key is
            // caught before any server call.
            Assert.Equal("E99", Valor(resposta, "ListaMensagemRetorno/Codigo"));
            Assert.Equal("Chave não localizada.", Valor(resposta, "ListaMensagemRetorno/Mensagem"));
        }

        [Fact]
        public void OperacoesNaoImplementadas()
        {
            string sincrono = "", consulta = "";

            plugin.BeltaroEnviarLoteRpsSincrono(NovoRps(), servidor.Url, null, 1, 0, ref sincrono);
            plugin.BeltaroConsultarNfse(Amostra<BeltaroConsultarNfseEnvio>("ConsultarNfse.xml"), servidor.Url, null, ref consulta);

            // The exact texts are pinned, including the "Beltaro" prefix that only the consult
            // message carries.
            Assert.Equal("Operação EnviarLoteRpsSincrono não implementada", Valor(Xml(sincrono), "MensagemRetorno/Mensagem"));
            Assert.Equal("Operação BeltaroConsultarNfse não implementada", Valor(Xml(consulta), "MensagemRetorno/Mensagem"));
        }
    }
}
