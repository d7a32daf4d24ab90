/*
 * Lists three element names as enum values and keeps the type out of generated XML schemas.
 */
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public enum tcDocumentosChoiceType {
        
        dFeNacional,
        
        docFiscalOutro,
        
        docOutro,
    }
}
