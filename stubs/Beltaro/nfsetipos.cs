// Stand-in for the host program's library nfsetipos: the ABRASF input messages that the host
// reads and hands to the plug-in. Only the members that the plug-in and the example use.
using System;
using System.Xml.Serialization;

namespace nfsetipos
{
    public enum ItemChoiceType
    {
        [XmlEnum("Cnpj")]
        CNPJ,

        [XmlEnum("Cpf")]
        CPF,
    }

    public class tcCpfCnpj
    {
        [XmlElement("Cnpj", typeof(string))]
        [XmlElement("Cpf", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    public class tcIdentificacaoPessoaEmpresa
    {
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }

    public class tcIdentificacaoRps
    {
        public string Numero { get; set; }
        public string Serie { get; set; }
        public int Tipo { get; set; }
    }

    public class tcContato
    {
        public string Telefone { get; set; }
        public string Email { get; set; }
    }

    public class tcEndereco
    {
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public int CodigoMunicipio { get; set; }
        public string Uf { get; set; }
        public int CodigoPais { get; set; }
        public string Cep { get; set; }
    }

    public class EnviarLoteRpsEnvio
    {
        public tcLoteRps LoteRps { get; set; }
    }

    public class tcLoteRps
    {
        public string NumeroLote { get; set; }
        public tcCpfCnpj CpfCnpj { get; set; }
        public int QuantidadeRps { get; set; }

        [XmlArrayItem("Rps")]
        public tcDeclaracaoPrestacaoServico[] ListaRps { get; set; }
    }

    public class tcDeclaracaoPrestacaoServico
    {
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico { get; set; }
    }

    public class tcInfDeclaracaoPrestacaoServico
    {
        public tcInfRps Rps { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime Competencia { get; set; }

        public tcDadosServico Servico { get; set; }
        public tcIdentificacaoPessoaEmpresa Prestador { get; set; }
        public tcDadosTomador Tomador { get; set; }
        public tcDadosIntermediario Intermediario { get; set; }
        public int RegimeEspecialTributacao { get; set; }
        public int OptanteSimplesNacional { get; set; }
        public tcIBSCBS IBSCBS { get; set; }
    }

    public class tcInfRps
    {
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        public DateTime DataEmissao { get; set; }
        public tcIdentificacaoRps RpsSubstituido { get; set; }
    }

    public class tcDadosServico
    {
        public tcValoresDeclaracaoServico Valores { get; set; }
        public int IssRetido { get; set; }
        public string ItemListaServico { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        public string CodigoNbs { get; set; }
        public string Discriminacao { get; set; }
        public int CodigoMunicipio { get; set; }
        public int ExigibilidadeISS { get; set; }
        public string chNFSubstituida { get; set; }
        public string cMotivo { get; set; }
        public string motivoSubst { get; set; }
        public string CST { get; set; }
        public string tpRetPisCofins { get; set; }
    }

    public class tcValoresDeclaracaoServico
    {
        public decimal ValorServicos { get; set; }
        public decimal ValorPis { get; set; }
        public decimal ValorCofins { get; set; }
        public decimal ValorInss { get; set; }
        public decimal ValorIr { get; set; }
        public decimal ValorCsll { get; set; }
        public decimal ValorIss { get; set; }
        public decimal Aliquota { get; set; }
        public decimal DescontoIncondicionado { get; set; }
        public decimal DescontoCondicionado { get; set; }
    }

    public class tcDadosTomador
    {
        public tcIdentificacaoPessoaEmpresa IdentificacaoTomador { get; set; }
        public string RazaoSocial { get; set; }
        public tcEndereco Endereco { get; set; }
        public tcContato Contato { get; set; }
    }

    public class tcDadosIntermediario
    {
        public tcIdentificacaoPessoaEmpresa IdentificacaoIntermediario { get; set; }
        public string RazaoSocial { get; set; }
    }

    public class tcIBSCBS
    {
        public string finNFSe { get; set; }
        public string indFinal { get; set; }
        public string cIndOp { get; set; }
        public string tpOper { get; set; }
        public string tpEnteGov { get; set; }
        public tcIBSCBSDest dest { get; set; }
        public tcIBSCBSValores valores { get; set; }
    }

    public class tcIBSCBSDest
    {
        [XmlElement("CNPJ", typeof(string))]
        [XmlElement("CPF", typeof(string))]
        [XmlElement("NIF", typeof(string))]
        [XmlElement("cNaoNIF", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        [XmlIgnore]
        public nfse_betha_DPS_v1_00.tcTipoDocumentoIdentificacao ItemElementName { get; set; }

        public string xNome { get; set; }
        public tcIBSCBSEnd end { get; set; }
        public string fone { get; set; }
        public string email { get; set; }
    }

    public enum tcEndChoice
    {
        [XmlEnum("endNac")]
        Item,

        [XmlEnum("endExt")]
        Item1,
    }

    public class tcIBSCBSEnd
    {
        [XmlElement("endNac", typeof(tcEndNac))]
        [XmlElement("endExt", typeof(tcEndExt))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }

        [XmlIgnore]
        public tcEndChoice ItemElementName { get; set; }

        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
    }

    public class tcEndNac
    {
        public string cMun { get; set; }
        public string CEP { get; set; }
    }

    public class tcEndExt
    {
        public string cPais { get; set; }
        public string cEndPost { get; set; }
        public string xCidade { get; set; }
        public string xEstProvReg { get; set; }
    }

    public class tcIBSCBSValores
    {
        public tcIBSCBSTrib trib { get; set; }
    }

    public class tcIBSCBSTrib
    {
        public nfse_betha_DPS_v1_00.tcGIBSCBS gIBSCBS { get; set; }
        public tcGCompraGov gCompraGov { get; set; }
        public tcIBSCBSTotal total { get; set; }
    }

    public class tcGCompraGov
    {
        public string tpEnteGov { get; set; }
        public string pRedutor { get; set; }
        public string tpOperGov { get; set; }
    }

    public class tcIBSCBSTotal
    {
        public tcIBSCBSTot IBSCBSTot { get; set; }
    }

    public class tcIBSCBSTot
    {
        public decimal vBCIBSCBS { get; set; }
        public tcGIBS gIBS { get; set; }
    }

    public class tcGIBS
    {
        public tcGIBSUF gIBSUF { get; set; }
    }

    public class tcGIBSUF
    {
        public decimal vDevTrib { get; set; }
        public decimal vIBSUF { get; set; }
    }

    public class ConsultarLoteRpsEnvio
    {
        public tcIdentificacaoPessoaEmpresa Prestador { get; set; }
        public string Protocolo { get; set; }
    }

    public class ConsultarNfseRpsEnvio
    {
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        public tcIdentificacaoPessoaEmpresa Prestador { get; set; }
    }

    public class CancelarNfseEnvio
    {
        public tcPedidoCancelamento Pedido { get; set; }
    }

    public class tcPedidoCancelamento
    {
        public tcInfPedidoCancelamento InfPedidoCancelamento { get; set; }
    }

    public class tcInfPedidoCancelamento
    {
        public tcIdentificacaoNfse IdentificacaoNfse { get; set; }
        public int CodigoCancelamento { get; set; }
    }

    public class tcIdentificacaoNfse
    {
        public string Numero { get; set; }
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int CodigoMunicipio { get; set; }
    }
}
