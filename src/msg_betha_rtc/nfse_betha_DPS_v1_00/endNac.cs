using System;
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="endNac")]
    public class endNac {
        
        private string cMunField;
        
        private string cEPField;

        [System.Xml.Serialization.XmlElementAttribute(ElementName= "cMun")]
        public string cMun {
            get {
                return this.cMunField;
            }
            set {
                this.cMunField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "CEP")]
        public string CEP {
            get {
                return this.cEPField;
            }
            set {
                this.cEPField = value;
            }
        }
    }
}
