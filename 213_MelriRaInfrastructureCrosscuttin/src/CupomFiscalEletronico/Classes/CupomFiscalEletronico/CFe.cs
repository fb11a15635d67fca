/*
 * XML-serializable model of a sale receipt with root element CFe: an infCFe body plus an XML-DSig
 * Signature element. The two-argument constructor builds the body for a layout version and MFE
 * flag, and ToXml serializes the whole object through HelperXml.GerarArquivo.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    [Serializable]
    [XmlRoot(ElementName = "CFe")]
    public class CFe
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. With this one, InfCFe stays null
        /// until it is set or deserialized.
        /// </summary>
        public CFe()
        {
        }

        public CFe(VersaoLayoutXml versao, bool isMfe)
        {
            InfCFe = new InfCFe(versao, isMfe);
        }

        [XmlElement(ElementName = "infCFe")]
        public InfCFe InfCFe { get; set; }

        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }

        public string ToXml()
        {
            return HelperXml.GerarArquivo(this);
        }
    }
}
