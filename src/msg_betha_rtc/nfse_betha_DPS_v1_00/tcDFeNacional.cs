/*
 * Holds a key type, its text form and the key itself as strings. It is one of the three shapes
 * tcDocumentos.Item can take and is written as dFeNacional. With no XML attributes here, each
 * element takes its property's name.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    public class tcDFeNacional {
        
        private string tipoChaveDFeField;
        
        private string xTipoChaveDFeField;
        
        private string chaveDFeField;
        
        public string tipoChaveDFe {
            get {
                return this.tipoChaveDFeField;
            }
            set {
                this.tipoChaveDFeField = value;
            }
        }
        
        public string xTipoChaveDFe {
            get {
                return this.xTipoChaveDFeField;
            }
            set {
                this.xTipoChaveDFeField = value;
            }
        }
        
        public string chaveDFe {
            get {
                return this.chaveDFeField;
            }
            set {
                this.chaveDFeField = value;
            }
        }
    }
}
