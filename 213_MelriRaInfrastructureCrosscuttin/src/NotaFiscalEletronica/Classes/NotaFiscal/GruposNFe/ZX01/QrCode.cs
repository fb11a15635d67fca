/*
 * Wraps the QR code text so XmlSerializer writes it as a CDATA section instead of escaped text,
 * and reads it back from the first child node.
 */
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZX01
{
    public class QrCode
    {
        [XmlIgnore]
        public string Conteudo { get; set; }

        [XmlText]
        public XmlNode[] cDataQrCode
        {

            get
            {
                var CDATA = new XmlDocument();
                // A new XmlDocument serves only as a factory for the CDATA node, and the node is
                // rebuilt on every read of the property.
                return new XmlNode[] { CDATA.CreateCDataSection(Conteudo) };
            }
            set
            {
                // Null or empty node input leaves Conteudo unchanged.
                if (value == null || !value.Any()) return;
                Conteudo = value[0].Value;
            }
        }
    }
}
