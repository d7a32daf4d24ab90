/*
 * Links IBSCBS to its trib block. Leaving trib null still writes an empty valores element, since
 * the valores object itself is not null.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="valores")]
    public class valores {
        
        private trib tribField;

        [System.Xml.Serialization.XmlElementAttribute(ElementName= "trib")]
        public trib trib {
            get {
                return this.tribField;
            }
            set {
                this.tribField = value;
            }
        }

    }
}
