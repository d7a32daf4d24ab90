/*
 * Holds CST, classification and credit codes, plus optional gTribRegular and gDif blocks, reached
 * through tcTrib.gIBSCBS. With no XML attributes, element names come from the property names, so
 * CST is written in upper case as declared.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    public class tcGIBSCBS {
        
        private string cstField;
        
        private string cClassTribField;
        
        private string cCredPresField;
        
        private tcGTribRegular gTribRegularField;
        
        private tcGDif gDifField;
        
        public string CST {
            get {
                return this.cstField;
            }
            set {
                this.cstField = value;
            }
        }
        
        public string cClassTrib {
            get {
                return this.cClassTribField;
            }
            set {
                this.cClassTribField = value;
            }
        }
        
        public string cCredPres {
            get {
                return this.cCredPresField;
            }
            set {
                this.cCredPresField = value;
            }
        }
        
        /// <summary>
        /// Both nested blocks are reference types. Leaving either one null omits its element, while
        /// the code strings are still written.
        /// </summary>
        public tcGTribRegular gTribRegular {
            get {
                return this.gTribRegularField;
            }
            set {
                this.gTribRegularField = value;
            }
        }
        
        public tcGDif gDif {
            get {
                return this.gDifField;
            }
            set {
                this.gDifField = value;
            }
        }
    }
}
