namespace nfse_betha_DPS_v1_00
{
    using System.Xml.Serialization;


    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.betha.com.br/e-nota-dps")]
    public enum TSOpSimpNac
    {
        [XmlEnum("1")]
        NaoOptanteOptante,

        [XmlEnum("2")]
        OptanteMEIanteMEI,

        [XmlEnum("3")]
        OptanteMEEPP,
    }
}
