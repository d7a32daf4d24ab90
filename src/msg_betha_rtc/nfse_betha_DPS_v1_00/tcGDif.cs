/*
 * Holds three decimal rates under tcGIBSCBS.gDif. As value types without Specified flags, all
 * three are always serialized, each written as 0 when left unset, so the block is never partial.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    public class tcGDif {
        
        private decimal pDifUFField;
        
        private decimal pDifMunField;
        
        private decimal pDifCBSField;
        
        public decimal pDifUF {
            get {
                return this.pDifUFField;
            }
            set {
                this.pDifUFField = value;
            }
        }
        
        public decimal pDifMun {
            get {
                return this.pDifMunField;
            }
            set {
                this.pDifMunField = value;
            }
        }
        
        public decimal pDifCBS {
            get {
                return this.pDifCBSField;
            }
            set {
                this.pDifCBSField = value;
            }
        }
    }
}
