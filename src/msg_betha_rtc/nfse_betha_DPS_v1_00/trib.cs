/*
 * Wraps the gIBSCBS block inside valores. The XmlRoot name only matters when trib is serialized
 * alone; otherwise the valores.trib property names the element.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="trib")]
    public class trib {
        
        private gIBSCBS gIBSCBSField;

        [System.Xml.Serialization.XmlElementAttribute(ElementName= "gIBSCBS")]
        public gIBSCBS gIBSCBS {
            get {
                return this.gIBSCBSField;
            }
            set {
                this.gIBSCBSField = value;
            }
        }
    }
}
