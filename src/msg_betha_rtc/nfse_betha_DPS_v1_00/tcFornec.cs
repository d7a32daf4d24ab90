/*
 * Holds a supplier's identifier and name for tcDocumentos.fornec. Item is a single string that
 * XmlSerializer writes as CPF, CNPJ, NIF or cNaoNIF.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    public class tcFornec {
        
        private string itemField;
        
        private tcTipoDocumentoIdentificacao itemElementNameField;
        
        private string xNomeField;
        
        /// <summary>
        /// All four choices have the type string, so the value alone cannot pick the element.
        /// ItemElementName alone decides it and has to be set whenever Item is.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CPF", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("CNPJ", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("NIF", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("cNaoNIF", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public tcTipoDocumentoIdentificacao ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        public string xNome {
            get {
                return this.xNomeField;
            }
            set {
                this.xNomeField = value;
            }
        }
    }
}
