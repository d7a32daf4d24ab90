/*
 * Describes one party inside IBSCBS, with the same shape as dest: identifier strings, a name, an
 * address block and contact strings. TCInfoPessoa holds one identifier as a choice, but here CNPJ,
 * CPF, NIF and cNaoNIF are four independent properties. XmlSerializer writes each one that is not
 * null, so setting two of them yields two identifier elements. Keeping to one is left to whoever
 * fills the object.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="adq")]
    public class adq {
        
        private string cNPJField;
        
        private string cPFField;
        
        private string nIFField;
        
        /// <summary>
        /// cNaoNIF is a plain string here, while TCInfoPessoa types the same element as
        /// TSCodNaoNIF. Whatever text is assigned is written as is, without any enum check.
        /// </summary>
        private string cNaoNIFField;
        
        private string xNomeField;
        
        /// <summary>
        /// end is this namespace's own address class, with separate endNac and endExt properties,
        /// not TCEndereco. A null end drops the whole address element.
        /// </summary>
        private end endField;
        
        private string foneField;
        
        private string emailField;

        [System.Xml.Serialization.XmlElementAttribute(ElementName= "CNPJ")]
        public string CNPJ {
            get {
                return this.cNPJField;
            }
            set {
                this.cNPJField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "CPF")]
        public string CPF {
            get {
                return this.cPFField;
            }
            set {
                this.cPFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "NIF")]
        public string NIF {
            get {
                return this.nIFField;
            }
            set {
                this.nIFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "cNaoNIF")]
        public string cNaoNIF {
            get {
                return this.cNaoNIFField;
            }
            set {
                this.cNaoNIFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "xNome")]
        public string xNome {
            get {
                return this.xNomeField;
            }
            set {
                this.xNomeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "end")]
        public end end {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "fone")]
        public string fone {
            get {
                return this.foneField;
            }
            set {
                this.foneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "email")]
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }
}
