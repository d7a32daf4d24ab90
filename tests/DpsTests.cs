using System.Xml;
using nfsecomum;
using nfsetipos;
using Xunit;

namespace tests
{
    // The RPS-to-DPS conversion of BeltaroEnviarLoteRps, seen in the DPS that the Betha stand-in kept.
    public class DpsTests : ComServidor
    {
        public DpsTests(ServidorFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Reaches only the first RPS of the lot, which is the one that NovoRps renumbers and every
        /// test edits and checks.
        /// </summary>
        private static tcInfDeclaracaoPrestacaoServico Inf(BeltaroEnviarLoteRpsEnvio envio)
        {
            return envio.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico;
        }

        // Adds the RPS complement fields (name, value, name, value...) that the host carries for this RPS.
        private static void Complementos(BeltaroEnviarLoteRpsEnvio envio, params string[] campos)
        {
            // The complement shares the RPS's own IdentificacaoRps object, so it carries the
            // number that NovoRps set. campos must have an even count: with an odd count, campos[i
            // + 1] throws IndexOutOfRangeException on the last name.
            var complemento = new ComplementoRps { IdentificacaoRps = Inf(envio).Rps.IdentificacaoRps, Campo = new Campo[campos.Length / 2] };
            for (int i = 0; i < campos.Length; i += 2)
                complemento.Campo[i / 2] = new Campo { Nome = campos[i], Valor = campos[i + 1] };
            // Replaces any complements already present, so only the fields of the last call
            // remain.
            envio.ComplementoRps = new[] { complemento };
        }

        [Fact]
        public void PrestadorTomadorServicoEValores()
        {
            var envio = NovoRps();
            var valores = Inf(envio).Servico.Valores;
            // Against the sample's service value of 1000.00, this 10.50 is expected back as
            // vDescIncond, with no vDescCond element in the DPS.
            valores.DescontoIncondicionado = 10.50m;
            // The asserts below expect IssRetido 1 as tpRetISSQN 2 and ExigibilidadeISS 4 as
            // tribISSQN 3.
            Inf(envio).Servico.IssRetido = 1;
            Inf(envio).Servico.ExigibilidadeISS = 4;

            XmlDocument dps = EnviaDps(envio);

            // Valor takes the first element of each name found anywhere below the previous one, so
            // these paths check nesting only loosely. Apart from the mapped codes, the expected
            // texts are the sample's own fields.
            Assert.Equal(CNPJ, Valor(dps, "prest/CNPJ"));
            Assert.Equal("12345", Valor(dps, "prest/IM"));
            Assert.Equal("98765432000198", Valor(dps, "toma/CNPJ"));
            Assert.Equal("67890", Valor(dps, "toma/IM"));
            Assert.Equal("Cliente Exemplo S.A.", Valor(dps, "toma/xNome"));
            Assert.Equal("4933221100", Valor(dps, "toma/fone"));
            Assert.Equal("contato@cliente.example", Valor(dps, "toma/email"));
            Assert.Equal("4204202", Valor(dps, "toma/end/endNac/cMun"));
            Assert.Equal("89801000", Valor(dps, "toma/end/endNac/CEP"));
            Assert.Equal("Rua das Flores", Valor(dps, "toma/end/xLgr"));
            Assert.Equal("4204202", Valor(dps, "serv/locPrest/cLocPrestacao"));
            Assert.Equal("000107", Valor(dps, "serv/cServ/cTribNac"));
            Assert.Equal("0107", Valor(dps, "serv/cServ/cTribMun"));
            Assert.Equal("Suporte técnico em informática", Valor(dps, "serv/cServ/xDescServ"));
            Assert.Equal("115021000", Valor(dps, "serv/cServ/cNBS"));
            Assert.Equal("1000.00", Valor(dps, "vServPrest/vServ"));
            Assert.Equal("10.50", Valor(dps, "vDescCondIncond/vDescIncond"));
            // Valor returns null as soon as a name is missing, so Assert.Null means that no
            // element of that name exists anywhere below the group.
            Assert.Null(Valor(dps, "vDescCondIncond/vDescCond"));
            Assert.Equal("3", Valor(dps, "tribMun/tribISSQN"));
            Assert.Equal("2", Valor(dps, "tribMun/tpRetISSQN"));
            Assert.Equal("5.00", Valor(dps, "tribMun/pAliq"));
            Assert.Null(Valor(dps, "tribFed/piscofins"));
        }

        [Fact]
        public void InscricaoDoPrestadorOmitidaQuandoConfigurado()
        {
            // Configura overwrites the default file and appends only codigoIbge, so this flag is
            // the sole other setting. The CNPJ is still expected in the DPS, while the IM is not.
            Configura("naoEnviarInscricaoMunicipalPrestador=sim");

            XmlDocument dps = EnviaDps(NovoRps());

            Assert.Equal(CNPJ, Valor(dps, "prest/CNPJ"));
            Assert.Null(Valor(dps, "prest/IM"));
        }

        [Fact]
        public void TomadorNoExteriorComNifEEnderecoExterior()
        {
            Configura("cidadeExterior=lisboa");
            var envio = NovoRps();
            // Only the document text changes, and the sample's ItemElementName is kept. With Uf
            // set to EX and a country code set, the test expects the document under toma/NIF
            // instead of toma/CNPJ.
            Inf(envio).Tomador.IdentificacaoTomador.CpfCnpj.Item = "PT123456789";
            Inf(envio).Tomador.Endereco.Uf = "EX";
            Inf(envio).Tomador.Endereco.CodigoPais = 1601;
            // The foreign postal code comes only from this complement field and is expected back
            // unchanged as cEndPost.
            Complementos(envio, "endPostExterior", "1000-001");

            XmlDocument dps = EnviaDps(envio);

            Assert.Equal("PT123456789", Valor(dps, "toma/NIF"));
            Assert.Null(Valor(dps, "toma/CNPJ"));
            Assert.Null(Valor(dps, "toma/endNac"));
            Assert.Equal("1601", Valor(dps, "toma/endExt/cPais"));
            Assert.Equal("1000-001", Valor(dps, "toma/endExt/cEndPost"));
            // The city comes from the configurador's cidadeExterior and is expected upper-cased
            // (lisboa becomes LISBOA). xEstProvReg is expected as the fixed text EXTERIOR.
            Assert.Equal("LISBOA", Valor(dps, "toma/endExt/xCidade"));
            Assert.Equal("EXTERIOR", Valor(dps, "toma/endExt/xEstProvReg"));
        }

        /// <summary>
        /// Each row gives optante, regime, then the expected opSimpNac, regApTribSN and indTotTrib.
        /// Optante 2 gives opSimpNac 1 and indTotTrib 0. Optante 1 with regime 5 gives 2. Optante 1
        /// with regime 6 gives 3, and only that row shows the configured regApTribSN=2.
        /// </summary>
        [Theory]
        [InlineData(2, 0, "1", null, "0")]
        [InlineData(1, 5, "2", null, null)]
        [InlineData(1, 6, "3", "2", null)]
        public void SimplesNacional(int optante, int regime, string opSimpNac, string regApTribSN, string indTotTrib)
        {
            Configura("regApTribSN=2");
            var envio = NovoRps();
            Inf(envio).OptanteSimplesNacional = optante;
            Inf(envio).RegimeEspecialTributacao = regime;
            Inf(envio).Servico.Valores.ValorInss = 10.00m;
            Inf(envio).Servico.Valores.ValorIr = 15.00m;

            XmlDocument dps = EnviaDps(envio);

            Assert.Equal(opSimpNac, Valor(dps, "regTrib/opSimpNac"));
            Assert.Equal(regApTribSN, Valor(dps, "regTrib/regApTribSN"));
            // regEspTrib is expected as 0 in every row, even for regimes 5 and 6.
            Assert.Equal("0", Valor(dps, "regTrib/regEspTrib"));
            Assert.Equal(indTotTrib, Valor(dps, "totTrib/indTotTrib"));
            // With indTotTrib absent, the totals are expected instead. The 25.00 federal total
            // matches the 10.00 INSS plus 15.00 IR set above. The 50.00 municipal total matches
            // 5.00% of the 1000.00 service value.
            if (indTotTrib == null)
            {
                Assert.Equal("25.00", Valor(dps, "totTrib/vTotTrib/vTotTribFed"));
                Assert.Equal("0.00", Valor(dps, "totTrib/vTotTrib/vTotTribEst"));
                Assert.Equal("50.00", Valor(dps, "totTrib/vTotTrib/vTotTribMun"));
            }
        }

        [Fact]
        public void PisCofinsDoRps()
        {
            var envio = NovoRps();
            Inf(envio).Servico.Valores.ValorPis = 6.50m;
            Inf(envio).Servico.Valores.ValorCofins = 30.00m;
            Inf(envio).Servico.CST = "05";
            Inf(envio).Servico.tpRetPisCofins = "1";

            XmlDocument dps = EnviaDps(envio);

            Assert.Equal("05", Valor(dps, "piscofins/CST"));
            Assert.Equal("1000.00", Valor(dps, "piscofins/vBCPisCofins"));
            // The rates are expected as value over base in percent: 6.50 / 1000.00 × 100 = 0.65
            // and 30.00 / 1000.00 × 100 = 3.00. CST and tpRetPisCofins are expected back
            // unchanged.
            Assert.Equal("0.65", Valor(dps, "piscofins/pAliqPis"));
            Assert.Equal("3.00", Valor(dps, "piscofins/pAliqCofins"));
            Assert.Equal("6.50", Valor(dps, "piscofins/vPis"));
            Assert.Equal("30.00", Valor(dps, "piscofins/vCofins"));
            Assert.Equal("1", Valor(dps, "piscofins/tpRetPisCofins"));
        }

        [Fact]
        public void PisCofinsCalculadosQuandoConfigurado()
        {
            Configura("calculaPisCofins=sim");
            var envio = NovoRps();
            Inf(envio).Servico.Valores.ValorServicos = 200000.00m;
            // With calculaPisCofins=sim, this ValorPis of 1.00 is not expected in the DPS. The
            // values follow from the base: 200000.00 × 0.65% = 1300.00 and 200000.00 × 3% =
            // 6000.00. CST is expected as 01 even though the test sets none.
            Inf(envio).Servico.Valores.ValorPis = 1.00m;
            Inf(envio).Servico.tpRetPisCofins = "2";

            XmlDocument dps = EnviaDps(envio);

            Assert.Equal("01", Valor(dps, "piscofins/CST"));
            Assert.Equal("200000.00", Valor(dps, "piscofins/vBCPisCofins"));
            Assert.Equal("1300.00", Valor(dps, "piscofins/vPis"));
            Assert.Equal("6000.00", Valor(dps, "piscofins/vCofins"));
            Assert.Equal("2", Valor(dps, "piscofins/tpRetPisCofins"));
        }

        [Fact]
        public void RpsSubstitutoLevaChaveEMotivo()
        {
            Configura("motivoSubst=valor errado");
            var envio = NovoRps();
            // A replaced RPS together with chNFSubstituida is expected to produce a subst group,
            // with the key copied unchanged into chSubstda.
            Inf(envio).Rps.RpsSubstituido = new tcIdentificacaoRps { Numero = "1", Serie = "1", Tipo = 1 };
            Inf(envio).Servico.chNFSubstituida = "42042022212345678000195000000000000126120000000012";
            // The reason code comes from this complement field and is expected padded to two
            // digits (3 becomes 03). The reason text comes from the configurador's motivoSubst and
            // is expected upper-cased.
            Complementos(envio, "codMotivoSubst", "3");

            XmlDocument dps = EnviaDps(envio);

            Assert.Equal("42042022212345678000195000000000000126120000000012", Valor(dps, "subst/chSubstda"));
            Assert.Equal("03", Valor(dps, "subst/cMotivo"));
            Assert.Equal("VALOR ERRADO", Valor(dps, "subst/xMotivo"));
        }

        /// <summary>
        /// ExigibilidadeISS 6 is expected as tpSusp 1 and 7 as tpSusp 2. In both rows, tpImunidade
        /// comes from the configurador and nProcesso from the complement field, unchanged.
        /// </summary>
        [Theory]
        [InlineData(6, "1")]
        [InlineData(7, "2")]
        public void ExigibilidadeSuspensa(int exigibilidade, string tpSusp)
        {
            Configura("tpImunidadeISS=3");
            var envio = NovoRps();
            Inf(envio).Servico.ExigibilidadeISS = exigibilidade;
            Complementos(envio, "nProcesso", "123/2026");

            XmlDocument dps = EnviaDps(envio);

            Assert.Equal("3", Valor(dps, "tribMun/tpImunidade"));
            Assert.Equal(tpSusp, Valor(dps, "tribMun/exigSusp/tpSusp"));
            Assert.Equal("123/2026", Valor(dps, "tribMun/exigSusp/nProcesso"));
        }

        [Fact]
        public void GrupoIbsCbsComDestinatarioNacional()
        {
            // The unchanged sample, whose tomador CNPJ differs from the prestador's, is expected
            // to give indPessoas 1 and a national destinatário address.
            XmlDocument dps = EnviaDps(NovoRps());

            Assert.Equal("0", Valor(dps, "IBSCBS/finNFSe"));
            Assert.Equal("0", Valor(dps, "IBSCBS/indFinal"));
            Assert.Equal("100301", Valor(dps, "IBSCBS/cIndOp"));
            Assert.Equal("1", Valor(dps, "IBSCBS/indPessoas"));
            Assert.Equal("98765432000198", Valor(dps, "IBSCBS/dest/CNPJ"));
            Assert.Equal("Cliente Exemplo S.A.", Valor(dps, "IBSCBS/dest/xNome"));
            Assert.Equal("4204202", Valor(dps, "IBSCBS/dest/end/endNac/cMun"));
            Assert.Equal("89801000", Valor(dps, "IBSCBS/dest/end/endNac/CEP"));
            Assert.Equal("000", Valor(dps, "IBSCBS/gIBSCBS/CST"));
            Assert.Equal("000001", Valor(dps, "IBSCBS/gIBSCBS/cClassTrib"));
        }

        [Fact]
        public void GrupoIbsCbsComDestinatarioNoExteriorEMesmaPessoa()
        {
            var envio = NovoRps();
            // Giving the tomador the prestador's CNPJ is expected to turn indPessoas into 0,
            // against the 1 of the previous test.
            Inf(envio).Tomador.IdentificacaoTomador.CpfCnpj.Item = CNPJ;
            var dest = Inf(envio).IBSCBS.dest;
            dest.Item = "PT123456789";
            dest.ItemElementName = nfse_betha_DPS_v1_00.tcTipoDocumentoIdentificacao.NIF;
            dest.end.Item = new tcEndExt { cPais = "PT", cEndPost = "1000-001", xCidade = "Lisboa", xEstProvReg = "Lisboa" };
            // Item1 is the enum value that serializes as endExt, so it must be paired with a
            // tcEndExt object. The foreign fields are expected back exactly as given.
            dest.end.ItemElementName = tcEndChoice.Item1;

            XmlDocument dps = EnviaDps(envio);

            Assert.Equal("0", Valor(dps, "IBSCBS/indPessoas"));
            Assert.Equal("PT123456789", Valor(dps, "IBSCBS/dest/NIF"));
            Assert.Null(Valor(dps, "IBSCBS/dest/CNPJ"));
            Assert.Equal("PT", Valor(dps, "IBSCBS/dest/end/endExt/cPais"));
            Assert.Equal("1000-001", Valor(dps, "IBSCBS/dest/end/endExt/cEndPost"));
            Assert.Equal("Lisboa", Valor(dps, "IBSCBS/dest/end/endExt/xCidade"));
        }

        [Fact]
        public void IntermediarioSemEndereco()
        {
            var envio = NovoRps();
            // A CPF tomador is expected under toma/CPF rather than toma/CNPJ.
            Inf(envio).Tomador.IdentificacaoTomador.CpfCnpj = new tcCpfCnpj { Item = "12345678909", ItemElementName = ItemChoiceType.CPF };
            Inf(envio).Intermediario = new tcDadosIntermediario
            {
                IdentificacaoIntermediario = new tcIdentificacaoPessoaEmpresa
                {
                    CpfCnpj = new tcCpfCnpj { Item = "98765432100", ItemElementName = ItemChoiceType.CPF },
                    InscricaoMunicipal = "555"
                },
                RazaoSocial = "Intermediário Exemplo"
            };

            XmlDocument dps = EnviaDps(envio);

            Assert.Equal("12345678909", Valor(dps, "toma/CPF"));
            Assert.Equal("98765432100", Valor(dps, "interm/CPF"));
            Assert.Equal("555", Valor(dps, "interm/IM"));
            Assert.Equal("Intermediário Exemplo", Valor(dps, "interm/xNome"));
            // tcDadosIntermediario has no address field, and the interm group is expected to
            // contain no end element at all.
            Assert.Null(Valor(dps, "interm/end"));
        }

        [Fact]
        public void RpsRepetidoRecebeRecusaDoServidor()
        {
            var envio = NovoRps();
            Envia(envio);

            XmlDocument resposta = Envia(envio);

            Assert.Equal("EnviarLoteRpsResposta", resposta.DocumentElement.LocalName);
            Assert.Null(Valor(resposta, "Protocolo"));
            Assert.Equal("E002", Valor(resposta, "ListaMensagemRetorno/MensagemRetorno/Codigo"));
            Assert.Contains("já recebida", Valor(resposta, "ListaMensagemRetorno/MensagemRetorno/Mensagem"));
        }
    }
}
