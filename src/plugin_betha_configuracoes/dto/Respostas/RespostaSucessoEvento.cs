/*
 * Holds the JSON shape of a success reply to an event, read with a DeserializeJson copy that works
 * like the one on RespostaSucesso; absent keys leave TipoAmbiente at 0 and the strings null.
 */
#pragma warning disable 1591

#pragma warning disable 1591

namespace Resposta.Sucesso {
    [System.Runtime.Serialization.DataContractAttribute()]
    public class RespostaSucessoEvento {
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="tipoAmbiente")]
        public int TipoAmbiente {
            get;
            set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="versaoAplicativo")]
        public string VersaoAplicativo {
            get;
            set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="dataHoraProcessamento")]
        public string DataHoraProcessamento {
            get;
            set;
        }
        
        /// <summary>
        /// The event payload stays as the raw string from the reply; no decoding happens in this
        /// class.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="eventoXmlGZipB64")]
        public string EventoXmlGZipB64 {
            get;
            set;
        }
        
        /// <summary>
        /// Creates a new serializer on each call and disposes the stream when done, so nothing is
        /// shared between calls.
        /// </summary>
        public static T DeserializeJson<T>(string json) {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(json))) {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));
                return ((T)(serializer.ReadObject(stream)));
            }
        }
    }
}

#pragma warning restore 1591
