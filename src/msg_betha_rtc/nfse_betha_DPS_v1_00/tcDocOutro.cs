/*
 * Holds a document number and a description as strings; tcDocumentos writes it as docOutro, with
 * elements named after the properties.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    public class tcDocOutro {
        
        private string nDocField;
        
        private string xDocField;
        
        public string nDoc {
            get {
                return this.nDocField;
            }
            set {
                this.nDocField = value;
            }
        }
        
        public string xDoc {
            get {
                return this.xDocField;
            }
            set {
                this.xDocField = value;
            }
        }
    }
}
