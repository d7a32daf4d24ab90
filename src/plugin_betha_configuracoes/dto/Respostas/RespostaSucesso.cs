/*
 * Holds the JSON shape of a success reply: RespostaSucesso with its list of Alerta items. It is
 * read through a DeserializeJson that encodes the text as UTF-8 and lets
 * DataContractJsonSerializer fill the properties whose DataMember names match the keys.
 */
#pragma warning disable 1591

namespace Resposta.Sucesso
{

    using System.Collections.Generic;

    [System.Runtime.Serialization.DataContractAttribute()]
    public class RespostaSucesso
    {

        [System.Runtime.Serialization.DataMemberAttribute(Name = "tipoAmbiente")]
        public int TipoAmbiente { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "versaoAplicativo")]
        public string VersaoAplicativo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "dataHoraProcessamento")]
        public string DataHoraProcessamento { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "idDPS")]
        public string IdDPS { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "chaveAcesso")]
        public string ChaveAcesso { get; set; }

        /// <summary>
        /// Kept as the raw string received; nothing here decodes it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "nfseXmlGZipB64")]

        public string NfseXmlGZipB64 { get; set; }

        /// <summary>
        /// Null when the "alertas" key is absent, rather than an empty list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "alertas")]
        public IList<Alerta> Alertas { get; set; }

        /// <summary>
        /// Follows the same steps as RespostaErro.DeserializeJson. T is not tied to this class, so
        /// the caller picks the target type. JSON that does not parse, or values that do not fit
        /// T's member types, make ReadObject throw.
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

namespace Resposta.Sucesso
{

    using System.Collections.Generic;

    [System.Runtime.Serialization.DataContractAttribute()]
    public class Alerta
    {

        /// <summary>
        /// Capitalized key names, matched case-sensitively, as in Erro.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Codigo")]
        public string Codigo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "Descricao")]
        public string Descricao { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "Complemento")]
        public string Complemento { get; set; }
    }
}
#pragma warning restore 1591
