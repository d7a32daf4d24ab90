#pragma warning disable 1591

namespace nfse_betha_NFSe_v1_00 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sped.fazenda.gov.br/nfse")]
    public enum TSUF {

        AC,

        AL,

        AM,

        AP,

        BA,

        CE,

        DF,

        ES,

        GO,

        MA,

        MG,

        MS,

        MT,

        PA,

        PB,

        PE,

        PI,

        PR,

        RJ,

        RN,

        RO,

        RR,

        RS,

        SC,

        SE,

        SP,

        TO,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sped.fazenda.gov.br/nfse")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("NFSe", Namespace="http://www.sped.fazenda.gov.br/nfse", IsNullable=false)]
    public class TCNFSe {
    }
}
