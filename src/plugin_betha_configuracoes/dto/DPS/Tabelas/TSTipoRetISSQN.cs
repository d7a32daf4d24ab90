namespace nfse_betha_DPS_v1_00
{
    using System.Xml.Serialization;


    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.betha.com.br/e-nota-dps")]
    public enum TSTipoRetISSQN
    {
        [XmlEnum("1")]
        NaoRetido,

        [XmlEnum("2")]
        RetidoPeloTomador,
    }
}
