/*
 * Wraps a tcGIBSCBS under an element named gIBSCBS. It is a separate type from trib, which wraps
 * the smaller gIBSCBS class.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    public class tcTrib {
        
        private tcGIBSCBS gIBSCBSField;
        
        public tcGIBSCBS gIBSCBS {
            get {
                return this.gIBSCBSField;
            }
            set {
                this.gIBSCBSField = value;
            }
        }
    }
}
