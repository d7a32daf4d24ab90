/*
 * Carries three code strings for the gIBSCBS element, reached from IBSCBS through valores and
 * trib. It is a smaller sibling of tcGIBSCBS, which adds gTribRegular and gDif; the two types are
 * not interchangeable.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="gIBSCBS")]
    public class gIBSCBS {
        
        /// <summary>
        /// CST is written under that exact upper-case element name, whatever the casing of the
        /// field.
        /// </summary>
        private string cSTField;
        
        private string cClassTribField;
        
        private string cCredPresField;

        [System.Xml.Serialization.XmlElementAttribute(ElementName= "CST")]
        public string CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "cClassTrib")]
        public string cClassTrib {
            get {
                return this.cClassTribField;
            }
            set {
                this.cClassTribField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "cCredPres")]
        public string cCredPres {
            get {
                return this.cCredPresField;
            }
            set {
                this.cCredPresField = value;
            }
        }
    }
}
