using System;
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    public class TCSubstituicao {
        
        private string chSubstdaField;
        
        private TSCodJustSubst cMotivoField;
        
        private string xMotivoField;
        
        public string chSubstda {
            get {
                return this.chSubstdaField;
            }
            set {
                this.chSubstdaField = value;
            }
        }
        
        public TSCodJustSubst cMotivo {
            get {
                return this.cMotivoField;
            }
            set {
                this.cMotivoField = value;
            }
        }
        
        public string xMotivo {
            get {
                return this.xMotivoField;
            }
            set {
                this.xMotivoField = value;
            }
        }
    }
}
