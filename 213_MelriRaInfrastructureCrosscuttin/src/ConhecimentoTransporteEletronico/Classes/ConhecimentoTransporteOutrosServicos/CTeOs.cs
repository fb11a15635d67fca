/*
 * Root CTeOS element that groups InfCte, InfCteSupl and the signature, built fluently starting
 * from Criar. The constructor sets Versao, inherited from AtributoVersao, to 4.0. Each Com method,
 * and CriarInfCteSupl, replaces one part and returns the same instance.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos
{
    [Serializable]
    [XmlRoot(ElementName = "CTeOS", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class CTeOs : AtributoVersao
    {
        public CTeOs()
        {
            this.Versao = 4.0;
        }

        [XmlElement(ElementName = "infCte", Namespace = "http://www.portalfiscal.inf.br/cte")]
        public InfCte InfCte { get; set; }

        [XmlElement(ElementName = "infCTeSupl")]
        public InfCteSupl InfCteSupl { get; set; }

        /// <summary>
        /// Serialized in the XML digital-signature namespace rather than in the document's own
        /// namespace.
        /// </summary>
        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }

        public  string ObterNomeDoArquivo(string chaveNfe)
        {
            // The file name is the ExtrairChaveDfe result for the given key, followed by -CTe.xml.
            return $"{chaveNfe.ExtrairChaveDfe()}-CTe.xml";
        }

        public static CTeOs Criar()
        {
            return new CTeOs();
        }

        public CTeOs ComInfCte(InfCte infCte)
        {
            this.InfCte = infCte;
            return this;
        }

        public CTeOs ComSignature(signature signature)
        {
            this.Signature = signature;
            return this;
        }

        public CTeOs CriarInfCteSupl(string textoQrCode)
        {
            // Replaces any existing InfCteSupl with a new one that carries the QR code text.
            this.InfCteSupl = InfCteSupl.Criar()
                .ComQrCode(textoQrCode);

            return this;
        }
    }
}
