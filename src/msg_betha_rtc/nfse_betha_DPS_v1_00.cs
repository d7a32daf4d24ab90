#pragma warning disable 1591

namespace nfse_betha_DPS_v1_00 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("DPS", Namespace="http://www.betha.com.br/e-nota-dps", IsNullable=false)]
    public class TCDPS {
        private TCInfDPS infDPSField;

        private SignatureType signatureField;

        private string versaoField;

        public TCInfDPS infDPS {
            get {
                return this.infDPSField;
            }
            set {
                this.infDPSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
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
    public class TCInfDPS {
        private TSTipoAmbiente tpAmbField;

        private string dhEmiField;

        private string verAplicField;

        private string serieField;

        private string nDPSField;

        private string dCompetField;

        private TSEmitenteDPS tpEmitField;

        private string cLocEmiField;

        private TCSubstituicao substField;

        private TCInfoPrestador prestField;

        private TCInfoPessoa tomaField;

        private TCInfoPessoa intermField;

        private TCServ servField;

        private TCInfoValores valoresField;

        private IBSCBS ibsCbsField;

        private string idField;

        public TSTipoAmbiente tpAmb {
            get {
                return this.tpAmbField;
            }
            set {
                this.tpAmbField = value;
            }
        }

        public string dhEmi {
            get {
                return this.dhEmiField;
            }
            set {
                this.dhEmiField = value;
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

        public string serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
            }
        }

        public string nDPS {
            get {
                return this.nDPSField;
            }
            set {
                this.nDPSField = value;
            }
        }

        public string dCompet {
            get {
                return this.dCompetField;
            }
            set {
                this.dCompetField = value;
            }
        }

        public TSEmitenteDPS tpEmit {
            get {
                return this.tpEmitField;
            }
            set {
                this.tpEmitField = value;
            }
        }

        public string cLocEmi {
            get {
                return this.cLocEmiField;
            }
            set {
                this.cLocEmiField = value;
            }
        }

        public TCSubstituicao subst {
            get {
                return this.substField;
            }
            set {
                this.substField = value;
            }
        }

        public TCInfoPrestador prest {
            get {
                return this.prestField;
            }
            set {
                this.prestField = value;
            }
        }

        public TCInfoPessoa toma {
            get {
                return this.tomaField;
            }
            set {
                this.tomaField = value;
            }
        }

        public TCInfoPessoa interm {
            get {
                return this.intermField;
            }
            set {
                this.intermField = value;
            }
        }

        public TCServ serv {
            get {
                return this.servField;
            }
            set {
                this.servField = value;
            }
        }

        public TCInfoValores valores {
            get {
                return this.valoresField;
            }
            set {
                this.valoresField = value;
            }
        }

        public IBSCBS IBSCBS {
            get {
                return this.ibsCbsField;
            }
            set {
                this.ibsCbsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class X509DataType {
        
        private byte[] x509CertificateField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] X509Certificate {
            get {
                return this.x509CertificateField;
            }
            set {
                this.x509CertificateField = value;
            }
        }
    }
}
