/*
 * Wraps a list of tcDocumentos for XmlSerializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace nfse_betha_DPS_v1_00
{
    public class tcGReeRepRes {
        
        private System.Collections.Generic.List<tcDocumentos> documentosField;
        
        /// <summary>
        /// Starting with an empty list lets callers Add without a null check. While the list stays
        /// empty, no documentos element is written.
        /// </summary>
        public tcGReeRepRes() {
            this.documentosField = new List<tcDocumentos>();
        }
        
        /// <summary>
        /// XmlElement on the list flattens it, so each item becomes its own documentos element with
        /// no wrapping element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("documentos")]
        public System.Collections.Generic.List<tcDocumentos> documentos {
            get {
                return this.documentosField;
            }
            set {
                this.documentosField = value;
            }
        }
    }
}
