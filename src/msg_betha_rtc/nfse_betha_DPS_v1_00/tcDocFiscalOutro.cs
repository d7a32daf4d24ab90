/*
 * Holds a municipality code, a number and a description as strings; tcDocumentos writes it as
 * docFiscalOutro when it is set as Item. With no XML attributes, its elements take the property
 * names, so renaming a property renames the element.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    public class tcDocFiscalOutro {
        
        private string cMunDocFiscalField;
        
        private string nDocFiscalField;
        
        private string xDocFiscalField;
        
        public string cMunDocFiscal {
            get {
                return this.cMunDocFiscalField;
            }
            set {
                this.cMunDocFiscalField = value;
            }
        }
        
        public string nDocFiscal {
            get {
                return this.nDocFiscalField;
            }
            set {
                this.nDocFiscalField = value;
            }
        }
        
        public string xDocFiscal {
            get {
                return this.xDocFiscalField;
            }
            set {
                this.xDocFiscalField = value;
            }
        }
    }
}
