/*
 * Maps the IBSCBS element under TCInfDPS for XmlSerializer: seven string children, then the dest
 * and adq party blocks and the valores block, which leads through trib to gIBSCBS. Each property
 * carries an explicit element name equal to its own, so renaming a property in code leaves the XML
 * unchanged. Values are kept as strings, so nothing here checks format or range, and any property
 * left null is omitted. The XmlRoot name only applies when this class is serialized on its own;
 * when nested, the element takes the name of the TCInfDPS.IBSCBS property.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    [System.Xml.Serialization.XmlRootAttribute(ElementName="IBSCBS")]
    public class IBSCBS {
        
        private string finNFSeField;
        
        private string indFinalField;
        
        private string cIndOpField;
        
        private string tpOperField;
        
        private string tpEnteGovField;
        
        private string xTpEnteGovField;
        
        private string indPessoasField;
        
        /// <summary>
        /// dest and adq are separate classes with the same members, so one cannot be assigned where
        /// the other is expected; data has to be copied field by field.
        /// </summary>
        private dest destField;
        
        private adq adqField;
        
        /// <summary>
        /// This valores type is distinct from TCInfoValores behind TCInfDPS.valores, although both
        /// produce an element named valores at different depths.
        /// </summary>
        private valores valoresField;

        /// <summary>
        /// Element order in the output follows the order in which these properties are declared, so
        /// moving a property moves its element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "finNFSe")]
        public string finNFSe {
            get {
                return this.finNFSeField;
            }
            set {
                this.finNFSeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "indFinal")]
        public string indFinal {
            get {
                return this.indFinalField;
            }
            set {
                this.indFinalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "cIndOp")]
        public string cIndOp {
            get {
                return this.cIndOpField;
            }
            set {
                this.cIndOpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "tpOper")]
        public string tpOper {
            get {
                return this.tpOperField;
            }
            set {
                this.tpOperField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "tpEnteGov")]
        public string tpEnteGov {
            get {
                return this.tpEnteGovField;
            }
            set {
                this.tpEnteGovField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "xTpEnteGov")]
        public string xTpEnteGov {
            get {
                return this.xTpEnteGovField;
            }
            set {
                this.xTpEnteGovField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "indPessoas")]
        public string indPessoas {
            get {
                return this.indPessoasField;
            }
            set {
                this.indPessoasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "dest")]
        public dest dest {
            get {
                return this.destField;
            }
            set {
                this.destField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "adq")]
        public adq adq {
            get {
                return this.adqField;
            }
            set {
                this.adqField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName= "valores")]
        public valores valores {
            get {
                return this.valoresField;
            }
            set {
                this.valoresField = value;
            }
        }

    }
}
