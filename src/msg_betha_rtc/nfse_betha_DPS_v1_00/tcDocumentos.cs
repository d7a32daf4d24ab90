/*
 * Describes one referenced document inside tcGReeRepRes: the document itself as one of three
 * types, an optional supplier, two dates, a code with its text, and an amount. XmlSerializer
 * writes Item under the element name that ItemElementName selects. When reading, it sets
 * ItemElementName to the element it found. The dates stay strings, so their format is whatever the
 * caller supplies.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    public class tcDocumentos {
        
        private object itemField;
        
        private tcDocumentosChoiceType itemElementNameField;
        
        private tcFornec fornecField;
        
        private string dtEmiDocField;
        
        private string dtCompDocField;
        
        private string tpReeRepResField;
        
        private string xTpReeRepResField;
        
        private decimal vlrReeRepResField;
        
        /// <summary>
        /// Item and ItemElementName have to agree. Assigning, say, a tcDocOutro while
        /// ItemElementName names dFeNacional makes serialization fail, because the object's type
        /// does not fit the chosen element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("dFeNacional", typeof(tcDFeNacional))]
        [System.Xml.Serialization.XmlElementAttribute("docFiscalOutro", typeof(tcDocFiscalOutro))]
        [System.Xml.Serialization.XmlElementAttribute("docOutro", typeof(tcDocOutro))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public tcDocumentosChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        public tcFornec fornec {
            get {
                return this.fornecField;
            }
            set {
                this.fornecField = value;
            }
        }
        
        public string dtEmiDoc {
            get {
                return this.dtEmiDocField;
            }
            set {
                this.dtEmiDocField = value;
            }
        }
        
        public string dtCompDoc {
            get {
                return this.dtCompDocField;
            }
            set {
                this.dtCompDocField = value;
            }
        }
        
        public string tpReeRepRes {
            get {
                return this.tpReeRepResField;
            }
            set {
                this.tpReeRepResField = value;
            }
        }
        
        public string xTpReeRepRes {
            get {
                return this.xTpReeRepResField;
            }
            set {
                this.xTpReeRepResField = value;
            }
        }
        
        /// <summary>
        /// decimal is a value type with no Specified companion, so vlrReeRepRes is always written,
        /// as 0 when never set. Unlike the string members, it cannot be left out.
        /// </summary>
        public decimal vlrReeRepRes {
            get {
                return this.vlrReeRepResField;
            }
            set {
                this.vlrReeRepResField = value;
            }
        }
    }
}
