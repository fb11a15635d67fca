using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte
{
    /// <summary>
    /// Supplementary block of the CT-e: the text of its QR code.
    /// </summary>
    public class InfCteSupl
    {
        [XmlElement(ElementName = "qrCodCTe")]
        public string QrCodCTe { get; set; }

        public static InfCteSupl Criar()
        {
            return new InfCteSupl();
        }

        public InfCteSupl ComQrCode(string qrCode)
        {
            QrCodCTe = HelperString.LimparEspacos(qrCode);
            return this;
        }
    }
}
