// Stand-in for the host program's library nfsecomum: the interface through which the host loads
// the plug-in and the requests (Beltaro...Envio) that it hands to it.
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using nfsetipos;

namespace nfsecomum
{
    public interface IPluginSolucao
    {
        void Versao(ref string versao);
        void RetornaURLs(ref string producao, ref string homologacao);
        void BeltaroEnviarLoteRps(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroEnviarLoteRpsSincrono(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta);
        void BeltaroConsultarLoteRps(BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroConsultarNfseRps(BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroConsultarNfse(BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroCancelarNfse(BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
    }

    public class BeltaroEnviarLoteRpsEnvio
    {
        public string Ambiente { get; set; }
        public EnviarLoteRpsEnvio EnviarLoteRpsEnvio { get; set; }
        public ComplementoLote ComplementoLote { get; set; }

        [XmlArrayItem("ComplementoServico")]
        public ComplementoServico[] ComplementoServicos { get; set; }

        [XmlElement("ComplementoRps")]
        public ComplementoRps[] ComplementoRps { get; set; }
    }

    public class ComplementoLote
    {
        public DadosPrestador DadosPrestador { get; set; }
    }

    public class DadosPrestador
    {
        public string RazaoSocial { get; set; }
        public tcContato Contato { get; set; }
        public tcEndereco Endereco { get; set; }
    }

    public class ComplementoServico
    {
        public ServicoComplemento Servico { get; set; }
    }

    public class ServicoComplemento
    {
        public ComplementoIBSCBS IBSCBS { get; set; }
    }

    public class ComplementoIBSCBS
    {
        public string cClassTrib { get; set; }
    }

    public class ComplementoRps
    {
        public tcIdentificacaoRps IdentificacaoRps { get; set; }

        [XmlElement("Campo")]
        public Campo[] Campo { get; set; }
    }

    public class Campo
    {
        public string Nome { get; set; }
        public string Valor { get; set; }
    }

    public class BeltaroConsultarLoteRpsEnvio
    {
        public string Ambiente { get; set; }
        public ConsultarLoteRpsEnvio ConsultarLoteRpsEnvio { get; set; }
    }

    public class BeltaroConsultarNfseRpsEnvio
    {
        public string Ambiente { get; set; }
        public ConsultarNfseRpsEnvio ConsultarNfseRpsEnvio { get; set; }
    }

    public class BeltaroConsultarNfseEnvio
    {
    }

    public class BeltaroCancelarNfseEnvio
    {
        public string Ambiente { get; set; }
        public CancelarNfseEnvio CancelarNfseEnvio { get; set; }
    }
}
