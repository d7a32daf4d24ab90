namespace nfse_betha_DPS_v1_00
{
    using System.Xml.Serialization;


    [System.Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.betha.com.br/e-nota-dps")]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    public enum TSCodJustSubst
    {
        [XmlEnum("01")]
        Item01,

        [XmlEnum("02")]
        Item02,

        [XmlEnum("03")]
        Item03,

        [XmlEnum("04")]
        Item04,

        [XmlEnum("05")]
        Item05,

        [XmlEnum("99")]
        Item99,
    }
}
