/*
 * Holds the JSON shape of an error reply to an event: a RespostaErroEvento carrying a list of
 * ErroEvento items. It is read through its own DeserializeJson copy, which works like the one on
 * RespostaErro. Keys are matched by DataMember names, and absent keys leave defaults: 0 for
 * TipoAmbiente and null for the strings and the list.
 */
#pragma warning disable 1591

#pragma warning disable 1591

namespace Resposta.Erro {
    using System.Collections.Generic;
    
    
    [System.Runtime.Serialization.DataContractAttribute()]
    public class RespostaErroEvento {
        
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
        /// Bound to the singular key "erro" and to ErroEvento, unlike the "erros" key and Erro type
        /// of RespostaErro, so JSON shaped for one reply does not fill the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="erro")]
        public System.Collections.Generic.IList<ErroEvento> Erro {
            get;
            set;
        }
        
        public static T DeserializeJson<T>(string json) {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(json))) {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));
                return ((T)(serializer.ReadObject(stream)));
            }
        }
    }
}

namespace Resposta.Erro {
    using System.Collections.Generic;
    
    
    [System.Runtime.Serialization.DataContractAttribute()]
    public class ErroEvento {
        
        /// <summary>
        /// Keys here are lower-case, while Erro and Alerta expect capitalized ones; the case must
        /// match exactly or the property stays null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="codigo")]
        public string Codigo {
            get;
            set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="descricao")]
        public string Descricao {
            get;
            set;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="complemento")]
        public string Complemento {
            get;
            set;
        }
    }
}

#pragma warning restore 1591
