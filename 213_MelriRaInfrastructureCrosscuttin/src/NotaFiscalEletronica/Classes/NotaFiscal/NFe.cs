/*
 * Models the NFe root element: the invoice data in infNFe, the optional supplementary block with
 * the QR code, and the XML digital signature in the xmldsig namespace. Serializing an NFe reads
 * infNFeSupl.QrCode, which builds the QR code at that moment, so the supplementary block must be
 * fully configured before writing. ObterNomeDoArquivo names the stored file after the key
 * extracted from the given value, with the "-NFe.xml" suffix.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.F01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZB01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZX01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal
{
    [Serializable]
    [XmlRoot(ElementName = "NFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFe
    {
        public NFe()
        {
            // InfNFe starts populated so callers can fill its groups directly. infNFeSupl and
            // Signature stay null and are omitted until assigned.
            InfNFe = new GruposNFe.A01.InfNFe();
        }

        public string ObterNomeDoArquivo(string chaveNfe)
        {
            return $"{HelperString.ExtrairChaveDfe(chaveNfe)}-NFe.xml";
        }

        [XmlElement(ElementName = "infNFe")]
        public GruposNFe.A01.InfNFe InfNFe { get; set; }

        [XmlElement(ElementName = "infNFeSupl")]
        public GruposNFe.ZX01.infNFeSupl infNFeSupl { get; set; }

        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }
    }
}
