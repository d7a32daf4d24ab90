/*
 * Holds two code strings under tcGIBSCBS.gTribRegular. With no XML attributes, each element is
 * named after its property, and a null one is omitted.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    public class tcGTribRegular {
        
        private string cSTRegField;
        
        private string cClassTribRegField;
        
        public string CSTReg {
            get {
                return this.cSTRegField;
            }
            set {
                this.cSTRegField = value;
            }
        }
        
        public string cClassTribReg {
            get {
                return this.cClassTribRegField;
            }
            set {
                this.cClassTribRegField = value;
            }
        }
    }
}
