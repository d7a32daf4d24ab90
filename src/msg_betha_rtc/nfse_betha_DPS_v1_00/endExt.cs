/*
 * Holds a foreign address as four strings, reached through end.endExt. Each property names its
 * element explicitly, and any property left null is omitted from the output.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="endExt")]
    public class endExt {
        
        /// <summary>
        /// cPais is text rather than a number, so leading zeros are kept and nothing checks the
        /// value against a list.
        /// </summary>
        private string cPaisField;
        
        private string cEndPostField;
        
        private string xCidadeField;
        
        private string xEstProvRegField;

        [System.Xml.Serialization.XmlElementAttribute(ElementName= "cPais")]
        public string cPais {
            get {
                return this.cPaisField;
            }
            set {
                this.cPaisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "cEndPost")]
        public string cEndPost {
            get {
                return this.cEndPostField;
            }
            set {
                this.cEndPostField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "xCidade")]
        public string xCidade {
            get {
                return this.xCidadeField;
            }
            set {
                this.xCidadeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "xEstProvReg")]
        public string xEstProvReg {
            get {
                return this.xEstProvRegField;
            }
            set {
                this.xEstProvRegField = value;
            }
        }
    }
}
