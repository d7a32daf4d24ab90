#pragma warning disable 1591

namespace Resposta.Erro
{

    using System.Collections.Generic;

    [System.Runtime.Serialization.DataContractAttribute()]
    public class RespostaErro
    {
        [System.Runtime.Serialization.DataMemberAttribute(Name = "tipoAmbiente")]
        public int TipoAmbiente { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "versaoAplicativo")]
        public string VersaoAplicativo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "idDPS")]
        public string IdDPS { get; set; }

        /// <summary>
        /// Left null when the "erros" key is absent, so callers must check before iterating.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "erros")]
        public IList<Erro> Erros { get; set; }

        /// <summary>
        /// Generic over T rather than fixed to RespostaErro, so any DataContract type can be read
        /// through it. The JSON text is encoded to UTF-8 bytes and wrapped in a MemoryStream, which
        /// the using block disposes after ReadObject returns. A null string throws from GetBytes,
        /// and JSON that does not parse throws from ReadObject.
        /// </summary>
        public static T DeserializeJson<T>(string json)
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(json)))
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));
                return (T)serializer.ReadObject(stream);
            }
        }

    }
}


namespace Resposta.Erro
{

    using System.Collections.Generic;

    [System.Runtime.Serialization.DataContractAttribute()]
    public class Erro
    {

        /// <summary>
        /// Key matching is case-sensitive, so this item expects the capitalized keys "Codigo",
        /// "Descricao" and "Complemento"; lower-case keys leave these properties null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Codigo")]
        public string Codigo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "Descricao")]
        public string Descricao { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "Complemento")]
        public string Complemento { get; set; }

    }


    [System.Xml.Serialization.XmlRootAttribute(ElementName = "mensagem")]
    public class DadosMensagem
    {

        [System.Xml.Serialization.XmlElement(ElementName = "codigo")]
        public string Codigo { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "mensagem")]
        public string Mensagem { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "correcao")]
        public string Correcao { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "listaMensagens")]
    public class ListaMensagens
    {

        /// <summary>
        /// Because XmlElement sits on a list, each repeated mensagem element directly under
        /// listaMensagens becomes one entry, with no wrapping element between them.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "mensagem")]
        public List<DadosMensagem> Mensagem { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "ConsultarStatusDpsEmissaoResposta")]
    public class ConsultarStatusDpsEmissaoResposta
    {
        [System.Xml.Serialization.XmlElement(ElementName = "statusProcessamento")]
        public string StatusProcessamento { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "dataHoraRecebimento")]
        public string DataHoraRecebimento { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "protocolo")]
        public string Protocolo { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "idDps")]
        public string IdDps { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "chaveAcesso")]
        public string ChaveAcesso { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "numeroDps")]
        public string NumeroDps { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "serieDps")]
        public string SerieDps { get; set; }

        /// <summary>
        /// This is an int here, unlike the string in DadosEmissao, so the numeroNotaFiscal text
        /// must parse as an integer or deserialization fails; a missing element leaves 0.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "numeroNotaFiscal")]
        public int NumeroNotaFiscal { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "linkPdf")]
        public string LinkPdf { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "emissao")]
    public class DadosEmissao
    {

        [System.Xml.Serialization.XmlElement(ElementName = "idDps")]
        public string IdDps { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "chaveAcesso")]
        public string ChaveAcesso { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "numeroDps")]
        public string NumeroDps { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "serieDps")]
        public string SerieDps { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "numeroNotaFiscal")]
        public string NumeroNotaFiscal { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "linkPdf")]
        public string LinkPdf { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(ElementName = "ConsultarStatusDpsResposta")]
    public class ConsultarStatusDpsResposta
    {
        [System.Xml.Serialization.XmlElement(ElementName = "statusProcessamento")]
        public string StatusProcessamento { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "dataHoraRecebimento")]
        public string DataHoraRecebimento { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "protocolo")]
        public string Protocolo { get; set; }

        /// <summary>
        /// Filled from a nested emissao element using the DadosEmissao element names; stays null
        /// when that element is absent.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "emissao")]
        public DadosEmissao Emissao { get; set; }
    }
}

#pragma warning restore 1591
