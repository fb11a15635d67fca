/*
 * Models the root CTe element that XML serialization writes in the cte namespace, holding the
 * information group, the supplementary QR-code block and the XML-DSig signature. Criar starts an
 * empty document and each Com method fills the same instance and returns it, so the calls can be
 * chained. CriarInfCteSupl builds a new supplementary block from the QR text on every call,
 * replacing any earlier one.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte
{
    /// <summary>
    /// The electronic transport document (CT-e, model 57): its information, the QR-code block and
    /// the signature. Built like the CT-e OS.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "CTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class CTe : AtributoVersao
    {
        public CTe()
        {
            // Every new document starts at version 4.0, the same value InfCte gives its own
            // version.
            Versao = 4.0;
        }

        [XmlElement(ElementName = "infCte", Namespace = "http://www.portalfiscal.inf.br/cte")]
        public InfCte InfCte { get; set; }

        [XmlElement(ElementName = "infCTeSupl")]
        public InfCteSupl InfCteSupl { get; set; }

        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }

        public string ObterNomeDoArquivo(string chaveCte)
        {
            // The name is whatever ExtrairChaveDfe returns for the given key, followed by
            // -CTe.xml.
            return $"{chaveCte.ExtrairChaveDfe()}-CTe.xml";
        }

        public static CTe Criar()
        {
            return new CTe();
        }

        public CTe ComInfCte(InfCte infCte)
        {
            InfCte = infCte;
            return this;
        }

        public CTe ComSignature(signature signature)
        {
            Signature = signature;
            return this;
        }

        public CTe CriarInfCteSupl(string textoQrCode)
        {
            InfCteSupl = InfCteSupl.Criar().ComQrCode(textoQrCode);
            return this;
        }
    }
}
