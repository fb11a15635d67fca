/*
 * Holds the qrCodMDFe element of the supplementary manifest data. ComQrCode strips spaces with
 * HelperString.LimparEspacos, stores the result and returns a copy from the public Build, which
 * calls the public constructor taking the QR code.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.InformacaoResponsavelTecnico
{
    public class InfMDFeSupl
    {
        private InfMDFeSupl()
        {
        }

        public InfMDFeSupl(string qrCodMdFe)
        {
            QrCodMDFe = qrCodMdFe;
        }

        [XmlElement(ElementName = "qrCodMDFe")]
        public string QrCodMDFe { get; set; }

        public static InfMDFeSupl Criar()
            => new InfMDFeSupl();

        public InfMDFeSupl Build()
            => new InfMDFeSupl(QrCodMDFe);

        public InfMDFeSupl ComQrCode(string qrCode)
        {
            QrCodMDFe = HelperString.LimparEspacos(qrCode);
            return Build();
        }
    }
}
