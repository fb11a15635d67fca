/*
 * Holds the QR code text written as qrCodCTe.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos
{
    public class InfCteSupl
    {
        private InfCteSupl()
        {
        }

        public InfCteSupl(string qrCodCTe)
        {
            QrCodCTe = HelperString.LimparEspacos(qrCodCTe);
        }

        [XmlElement(ElementName = "qrCodCTe")]
        public string QrCodCTe { get; set; }

        public static InfCteSupl Criar()
        {
            return new InfCteSupl();
        }

        public InfCteSupl Build()
        {
            return new InfCteSupl(QrCodCTe);
        }

        /// <summary>
        /// Sets the text on this instance and then returns a new object built from it by Build, so
        /// callers must use the returned instance. The private parameterless constructor is
        /// reachable only through Criar.
        /// </summary>
        public InfCteSupl ComQrCode(string qrCode)
        {
            QrCodCTe = HelperString.LimparEspacos(qrCode);
            return Build();
        }
    }
}
