/*
 * Holds the QR code text written as qrCodMDFe. Unlike InfCteSupl, ComQrCode stores the text on
 * this same instance and returns it, so chained calls keep working on one object.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InformacaoResponsavelTecnico
{
    public class InfMDFeSupl
    {
        [XmlElement(ElementName = "qrCodMDFe")] public string QrCodMDFe { get; set; }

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
