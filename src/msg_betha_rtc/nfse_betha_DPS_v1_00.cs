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
    public class SignatureType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCInfoPrestador {
        private object itemField;

        private ItemChoiceType itemElementNameField;

        private string cAEPFField;

        private string iMField;

        private string xNomeField;

        private TCEndereco endField;

        private string foneField;

        private string emailField;

        private TCRegTrib regTribField;

        [System.Xml.Serialization.XmlElementAttribute("CNPJ", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("CPF", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("NIF", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("cNaoNIF", typeof(TSCodNaoNIF))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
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

        public string CAEPF {
            get {
                return this.cAEPFField;
            }
            set {
                this.cAEPFField = value;
            }
        }

        public string IM {
            get {
                return this.iMField;
            }
            set {
                this.iMField = value;
            }
        }

        public string xNome {
            get {
                return this.xNomeField;
            }
            set {
                this.xNomeField = value;
            }
        }

        public TCEndereco end {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }

        public string fone {
            get {
                return this.foneField;
            }
            set {
                this.foneField = value;
            }
        }

        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        public TCRegTrib regTrib {
            get {
                return this.regTribField;
            }
            set {
                this.regTribField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCRegTrib {
        private TSOpSimpNac opSimpNacField;

        private TSRegimeApuracaoSimpNac regApTribSNField;

        private bool regApTribSNSpecifiedField;

        private TSRegEspTrib regEspTribField;

        public TSOpSimpNac opSimpNac {
            get {
                return this.opSimpNacField;
            }
            set {
                this.opSimpNacField = value;
            }
        }

        public TSRegimeApuracaoSimpNac regApTribSN {
            get {
                return this.regApTribSNField;
            }
            set {
                this.regApTribSNField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool regApTribSNSpecified {
            get {
                return this.regApTribSNSpecifiedField;
            }
            set {
                this.regApTribSNSpecifiedField = value;
            }
        }

        public TSRegEspTrib regEspTrib {
            get {
                return this.regEspTribField;
            }
            set {
                this.regEspTribField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCInfoPessoa {
        private object itemField;

        private ItemChoiceType1 itemElementNameField;

        private string cAEPFField;

        private string iMField;

        private string xNomeField;

        private TCEndereco endField;

        private string foneField;

        private string emailField;

        [System.Xml.Serialization.XmlElementAttribute("CNPJ", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("CPF", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("NIF", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("cNaoNIF", typeof(TSCodNaoNIF))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }

        public string CAEPF {
            get {
                return this.cAEPFField;
            }
            set {
                this.cAEPFField = value;
            }
        }

        public string IM {
            get {
                return this.iMField;
            }
            set {
                this.iMField = value;
            }
        }

        public string xNome {
            get {
                return this.xNomeField;
            }
            set {
                this.xNomeField = value;
            }
        }

        public TCEndereco end {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }

        public string fone {
            get {
                return this.foneField;
            }
            set {
                this.foneField = value;
            }
        }

        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCEndereco {
        private object itemField;

        private string xLgrField;

        private string nroField;

        private string xCplField;

        private string xBairroField;

        [System.Xml.Serialization.XmlElementAttribute("endExt", typeof(TCEnderExt))]
        [System.Xml.Serialization.XmlElementAttribute("endNac", typeof(TCEnderNac))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        public string xLgr {
            get {
                return this.xLgrField;
            }
            set {
                this.xLgrField = value;
            }
        }

        public string nro {
            get {
                return this.nroField;
            }
            set {
                this.nroField = value;
            }
        }

        public string xCpl {
            get {
                return this.xCplField;
            }
            set {
                this.xCplField = value;
            }
        }

        public string xBairro {
            get {
                return this.xBairroField;
            }
            set {
                this.xBairroField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCEnderNac {
        private string cMunField;

        private string cEPField;

        public string cMun {
            get {
                return this.cMunField;
            }
            set {
                this.cMunField = value;
            }
        }

        public string CEP {
            get {
                return this.cEPField;
            }
            set {
                this.cEPField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCEnderExt {
        private string cPaisField;

        private string cEndPostField;

        private string xCidadeField;

        private string xEstProvRegField;

        public string cPais {
            get {
                return this.cPaisField;
            }
            set {
                this.cPaisField = value;
            }
        }

        public string cEndPost {
            get {
                return this.cEndPostField;
            }
            set {
                this.cEndPostField = value;
            }
        }

        public string xCidade {
            get {
                return this.xCidadeField;
            }
            set {
                this.xCidadeField = value;
            }
        }

        public string xEstProvReg {
            get {
                return this.xEstProvRegField;
            }
            set {
                this.xEstProvRegField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCServ {
        private TCLocPrest locPrestField;

        private TCCServ cServField;

        private TCComExterior comExtField;

        private TCLocacaoSublocacao lsadppuField;

        private TCInfoObra obraField;

        private TCAtvEvento atvEventoField;

        private TCExploracaoRodoviaria explRodField;

        private TCInfoCompl infoComplField;

        public TCLocPrest locPrest {
            get {
                return this.locPrestField;
            }
            set {
                this.locPrestField = value;
            }
        }

        public TCCServ cServ {
            get {
                return this.cServField;
            }
            set {
                this.cServField = value;
            }
        }

        public TCComExterior comExt {
            get {
                return this.comExtField;
            }
            set {
                this.comExtField = value;
            }
        }

        public TCLocacaoSublocacao lsadppu {
            get {
                return this.lsadppuField;
            }
            set {
                this.lsadppuField = value;
            }
        }

        public TCInfoObra obra {
            get {
                return this.obraField;
            }
            set {
                this.obraField = value;
            }
        }

        public TCAtvEvento atvEvento {
            get {
                return this.atvEventoField;
            }
            set {
                this.atvEventoField = value;
            }
        }

        public TCExploracaoRodoviaria explRod {
            get {
                return this.explRodField;
            }
            set {
                this.explRodField = value;
            }
        }

        public TCInfoCompl infoCompl {
            get {
                return this.infoComplField;
            }
            set {
                this.infoComplField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCLocPrest {
        private string cLocPrestacaoField;

        public string cLocPrestacao {
            get {
                return this.cLocPrestacaoField;
            }
            set {
                this.cLocPrestacaoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCCServ {
        private string cTribNacField;

        private string cTribMunField;

        private string xDescServField;

        private string cNBSField;

        private string cIntContribField;

        public string cTribNac {
            get {
                return this.cTribNacField;
            }
            set {
                this.cTribNacField = value;
            }
        }

        public string cTribMun {
            get {
                return this.cTribMunField;
            }
            set {
                this.cTribMunField = value;
            }
        }

        public string xDescServ {
            get {
                return this.xDescServField;
            }
            set {
                this.xDescServField = value;
            }
        }

        public string cNBS {
            get {
                return this.cNBSField;
            }
            set {
                this.cNBSField = value;
            }
        }

        public string cIntContrib {
            get {
                return this.cIntContribField;
            }
            set {
                this.cIntContribField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCComExterior {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCLocacaoSublocacao {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCInfoObra {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCAtvEvento {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCExploracaoRodoviaria {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCInfoCompl {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCInfoDedRed {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCBeneficioMunicipal {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCInfoValores {
        private TCVServPrest vServPrestField;

        private TCVDescCondIncond vDescCondIncondField;

        private TCInfoDedRed vDedRedField;

        private TCInfoTributacao tribField;

        public TCVServPrest vServPrest {
            get {
                return this.vServPrestField;
            }
            set {
                this.vServPrestField = value;
            }
        }

        public TCVDescCondIncond vDescCondIncond {
            get {
                return this.vDescCondIncondField;
            }
            set {
                this.vDescCondIncondField = value;
            }
        }

        public TCInfoDedRed vDedRed {
            get {
                return this.vDedRedField;
            }
            set {
                this.vDedRedField = value;
            }
        }

        public TCInfoTributacao trib {
            get {
                return this.tribField;
            }
            set {
                this.tribField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCVServPrest {
        private string vRecebField;

        private string vServField;

        public string vReceb {
            get {
                return this.vRecebField;
            }
            set {
                this.vRecebField = value;
            }
        }

        public string vServ {
            get {
                return this.vServField;
            }
            set {
                this.vServField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCVDescCondIncond {
        private string vDescIncondField;

        private string vDescCondField;

        public string vDescIncond {
            get {
                return this.vDescIncondField;
            }
            set {
                this.vDescIncondField = value;
            }
        }

        public string vDescCond {
            get {
                return this.vDescCondField;
            }
            set {
                this.vDescCondField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCInfoTributacao {
        private TCTribMunicipal tribMunField;

        private TCTribFederal tribFedField;

        private TCTribTotal totTribField;

        public TCTribMunicipal tribMun {
            get {
                return this.tribMunField;
            }
            set {
                this.tribMunField = value;
            }
        }

        public TCTribFederal tribFed {
            get {
                return this.tribFedField;
            }
            set {
                this.tribFedField = value;
            }
        }

        public TCTribTotal totTrib {
            get {
                return this.totTribField;
            }
            set {
                this.totTribField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCTribMunicipal {
        private TSTribISSQN tribISSQNField;

        private TSTipoImunidadeISSQN tpImunidadeField;

        private bool tpImunidadeSpecifiedField;

        private TCExigSuspensa exigSuspField;

        private TCBeneficioMunicipal bMField;

        private TSTipoRetISSQN tpRetISSQNField;

        private string pAliqField;

        public TSTribISSQN tribISSQN {
            get {
                return this.tribISSQNField;
            }
            set {
                this.tribISSQNField = value;
            }
        }

        public TSTipoImunidadeISSQN tpImunidade {
            get {
                return this.tpImunidadeField;
            }
            set {
                this.tpImunidadeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpImunidadeSpecified {
            get {
                return this.tpImunidadeSpecifiedField;
            }
            set {
                this.tpImunidadeSpecifiedField = value;
            }
        }

        public TCExigSuspensa exigSusp {
            get {
                return this.exigSuspField;
            }
            set {
                this.exigSuspField = value;
            }
        }

        public TCBeneficioMunicipal BM {
            get {
                return this.bMField;
            }
            set {
                this.bMField = value;
            }
        }

        public TSTipoRetISSQN tpRetISSQN {
            get {
                return this.tpRetISSQNField;
            }
            set {
                this.tpRetISSQNField = value;
            }
        }

        public string pAliq {
            get {
                return this.pAliqField;
            }
            set {
                this.pAliqField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCExigSuspensa {
        private TSOpExigSuspensa tpSuspField;

        private string nProcessoField;

        public TSOpExigSuspensa tpSusp {
            get {
                return this.tpSuspField;
            }
            set {
                this.tpSuspField = value;
            }
        }

        public string nProcesso {
            get {
                return this.nProcessoField;
            }
            set {
                this.nProcessoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCTribFederal {
        private TCTribOutrosPisCofins piscofinsField;

        private string vRetCPField;

        private string vRetIRRFField;

        private string vRetCSLLField;

        public TCTribOutrosPisCofins piscofins {
            get {
                return this.piscofinsField;
            }
            set {
                this.piscofinsField = value;
            }
        }

        public string vRetCP {
            get {
                return this.vRetCPField;
            }
            set {
                this.vRetCPField = value;
            }
        }

        public string vRetIRRF {
            get {
                return this.vRetIRRFField;
            }
            set {
                this.vRetIRRFField = value;
            }
        }

        public string vRetCSLL {
            get {
                return this.vRetCSLLField;
            }
            set {
                this.vRetCSLLField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCTribOutrosPisCofins {
        private TSTipoCST cSTField;

        private string vBCPisCofinsField;

        private string pAliqPisField;

        private string pAliqCofinsField;

        private string vPisField;

        private string vCofinsField;

        private TSTipoRetPISCofins tpRetPisCofinsField;

        private bool tpRetPisCofinsSpecifiedField;

        public TSTipoCST CST {
            get {
                return this.cSTField;
            }
            set {
                this.cSTField = value;
            }
        }

        public string vBCPisCofins {
            get {
                return this.vBCPisCofinsField;
            }
            set {
                this.vBCPisCofinsField = value;
            }
        }

        public string pAliqPis {
            get {
                return this.pAliqPisField;
            }
            set {
                this.pAliqPisField = value;
            }
        }

        public string pAliqCofins {
            get {
                return this.pAliqCofinsField;
            }
            set {
                this.pAliqCofinsField = value;
            }
        }

        public string vPis {
            get {
                return this.vPisField;
            }
            set {
                this.vPisField = value;
            }
        }

        public string vCofins {
            get {
                return this.vCofinsField;
            }
            set {
                this.vCofinsField = value;
            }
        }

        public TSTipoRetPISCofins tpRetPisCofins {
            get {
                return this.tpRetPisCofinsField;
            }
            set {
                this.tpRetPisCofinsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpRetPisCofinsSpecified {
            get {
                return this.tpRetPisCofinsSpecifiedField;
            }
            set {
                this.tpRetPisCofinsSpecifiedField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCTribTotal {
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("indTotTrib", typeof(TSTipoIndTotTrib))]
        [System.Xml.Serialization.XmlElementAttribute("vTotTrib", typeof(TCTribTotalMonet))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.betha.com.br/e-nota-dps")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TCTribTotalMonet {
        private string vTotTribFedField;

        private string vTotTribEstField;

        private string vTotTribMunField;

        public string vTotTribFed {
            get {
                return this.vTotTribFedField;
            }
            set {
                this.vTotTribFedField = value;
            }
        }

        public string vTotTribEst {
            get {
                return this.vTotTribEstField;
            }
            set {
                this.vTotTribEstField = value;
            }
        }

        public string vTotTribMun {
            get {
                return this.vTotTribMunField;
            }
            set {
                this.vTotTribMunField = value;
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
