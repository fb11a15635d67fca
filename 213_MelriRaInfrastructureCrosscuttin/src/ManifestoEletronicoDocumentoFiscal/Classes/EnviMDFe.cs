/*
 * Wraps one MDF-e in the enviMDFe submission envelope together with a batch id, with version
 * preset to 3.00.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [Serializable]
    [XmlRoot(ElementName = "enviMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class EnviMDFe : AtributoVersao
    {
        public EnviMDFe()
        {
            Versao = 3.00;
        }

        public EnviMDFe(long idLote, MDFe mdfe) : this()
        {
            IdLote = idLote;
            MDFe = mdfe;
        }

        [XmlElement(ElementName = "idLote")]
        public long IdLote { get; set; }

        /// <summary>
        /// The nested document is written as an MDFe element in the MDF-e namespace; a null MDFe is
        /// left out of the serialized output.
        /// </summary>
        [XmlElement(ElementName = "MDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
        public MDFe MDFe { get; set; }
    }
}
