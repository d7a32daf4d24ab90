#pragma warning disable 1591

namespace nfse_betha_eventos.nfse_betha_eventos_v1_00 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("evento", Namespace="http://www.betha.com.br/e-nota-dps", IsNullable=false)]
    public class TCEvento {
        private TCInfEvento infEventoField;

        private string versaoField;

        public TCInfEvento infEvento {
            get {
                return this.infEventoField;
            }
            set {
                this.infEventoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao {
            get {
                return this.versaoField;
            }
            set {
                this.versaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCInfEvento {
        private string verAplicField;

        private TSAmbGeradorEvt ambGerField;

        private string nSeqEventoField;

        private string dhProcField;

        private string nDFeField;

        private TCPedRegEvt pedRegEventoField;

        private string idField;

        public string verAplic {
            get {
                return this.verAplicField;
            }
            set {
                this.verAplicField = value;
            }
        }

        public TSAmbGeradorEvt ambGer {
            get {
                return this.ambGerField;
            }
            set {
                this.ambGerField = value;
            }
        }

        public string nSeqEvento {
            get {
                return this.nSeqEventoField;
            }
            set {
                this.nSeqEventoField = value;
            }
        }

        public string dhProc {
            get {
                return this.dhProcField;
            }
            set {
                this.dhProcField = value;
            }
        }

        public string nDFe {
            get {
                return this.nDFeField;
            }
            set {
                this.nDFeField = value;
            }
        }

        public TCPedRegEvt pedRegEvento {
            get {
                return this.pedRegEventoField;
            }
            set {
                this.pedRegEventoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCPedRegEvt {
        private TCInfPedReg infPedRegField;

        private string versaoField;

        public TCInfPedReg infPedReg {
            get {
                return this.infPedRegField;
            }
            set {
                this.infPedRegField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao {
            get {
                return this.versaoField;
            }
            set {
                this.versaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCInfPedReg {
        private TSTipoAmbiente tpAmbField;

        private string verAplicField;

        private string dhEventoField;

        private string itemField;

        private ItemChoiceType itemElementNameField;

        private string chNFSeField;

        private string nPedRegEventoField;

        private object item1Field;

        private string idField;

        public TSTipoAmbiente tpAmb {
            get {
                return this.tpAmbField;
            }
            set {
                this.tpAmbField = value;
            }
        }

        public string verAplic {
            get {
                return this.verAplicField;
            }
            set {
                this.verAplicField = value;
            }
        }

        public string dhEvento {
            get {
                return this.dhEventoField;
            }
            set {
                this.dhEventoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CNPJAutor", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("CPFAutor", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }

        public string chNFSe {
            get {
                return this.chNFSeField;
            }
            set {
                this.chNFSeField = value;
            }
        }

        public string nPedRegEvento {
            get {
                return this.nPedRegEventoField;
            }
            set {
                this.nPedRegEventoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("e101101", typeof(TE101101))]
        public object Item1 {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TE101101 {
        private TE101101XDesc xDescField;

        private TSCodJustCanc cMotivoField;

        private string xMotivoField;

        public TE101101XDesc xDesc {
            get {
                return this.xDescField;
            }
            set {
                this.xDescField = value;
            }
        }

        public TSCodJustCanc cMotivo {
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    public enum TSTipoAmbiente {

        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    public enum TSAmbGeradorEvt {

        [System.Xml.Serialization.XmlEnumAttribute("2")]
        SefinNacional,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.betha.com.br/e-nota-dps")]
    public enum ItemChoiceType {

        CNPJAutor,

        CPFAutor,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    public enum TE101101XDesc {

        [System.Xml.Serialization.XmlEnumAttribute("Cancelamento de NFS-e")]
        CancelamentodeNFSe,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    public enum TSCodJustCanc {

        [System.Xml.Serialization.XmlEnumAttribute("01")]
        Item01,

        [System.Xml.Serialization.XmlEnumAttribute("02")]
        Item02,
    }
}
