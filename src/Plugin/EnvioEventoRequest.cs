/*
 * Wraps one string for DataContract serialization, written under the explicit name
 * pedidoRegistroEventoXmlGZipB64 rather than the property's name.
 */
using System.Runtime.Serialization;

namespace plugin_betha_rtc
{
    [DataContract]
    public class EnvioEventoRequest
    {
        private string _pedidoRegistroEventoXmlGZipB64;

        [DataMember(Name = "pedidoRegistroEventoXmlGZipB64", Order = 1)]
        public string PedidoRegistroEventoXmlGZipB64
        {
            get { return this._pedidoRegistroEventoXmlGZipB64; }
            set { this._pedidoRegistroEventoXmlGZipB64 = value; }
        }
    }
}
