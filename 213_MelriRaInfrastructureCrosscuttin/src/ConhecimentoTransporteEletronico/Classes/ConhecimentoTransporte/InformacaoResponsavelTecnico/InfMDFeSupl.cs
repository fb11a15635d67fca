/*
 * Carries the supplementary QR code text, written as qrCodMDFe. ComQrCode stores the text after
 * HelperString.LimparEspacos, and Criar returns an empty instance to chain from.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InformacaoResponsavelTecnico 
{
    public class InfMDFeSupl
    {
        [XmlElement(ElementName = "qrCodMDFe")]
        public string QrCodMDFe { get; set; }

        public static InfMDFeSupl Criar()
        {
            return new InfMDFeSupl();
        }

        public InfMDFeSupl ComQrCode(string qrCode)
        {
            QrCodMDFe = HelperString.LimparEspacos(qrCode);
            return this;
        }
    }
}
