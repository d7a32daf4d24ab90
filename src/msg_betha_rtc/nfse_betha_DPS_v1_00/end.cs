/*
 * Holds an address for dest and adq: a domestic block, a foreign block, and street, number,
 * complement and district strings. endNac and endExt are two ordinary properties rather than a
 * choice as in TCEndereco, so nothing stops both from being set. Each non-null block is written
 * and null ones are left out.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="end")]
    public class end {
        
        private endNac endNacField;
        
        /// <summary>
        /// endExt is declared after endNac, so when both are set the output holds both blocks in
        /// that order.
        /// </summary>
        private endExt endExtField;
        
        private string xLgrField;
        
        private string nroField;
        
        private string xCplField;
        
        private string xBairroField;

        [System.Xml.Serialization.XmlElementAttribute(ElementName= "endNac")]
        public endNac endNac {
            get {
                return this.endNacField;
            }
            set {
                this.endNacField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "endExt")]
        public endExt endExt {
            get {
                return this.endExtField;
            }
            set {
                this.endExtField = value;
            }
        }
        
        /// <summary>
        /// The street fields are plain strings with no length or format check. An empty string
        /// still produces an empty element; only null omits it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "xLgr")]
        public string xLgr {
            get {
                return this.xLgrField;
            }
            set {
                this.xLgrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "nro")]
        public string nro {
            get {
                return this.nroField;
            }
            set {
                this.nroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "xCpl")]
        public string xCpl {
            get {
                return this.xCplField;
            }
            set {
                this.xCplField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "xBairro")]
        public string xBairro {
            get {
                return this.xBairroField;
            }
            set {
                this.xBairroField = value;
            }
        }
    }
}
