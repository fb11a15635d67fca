/*
 * Pairs a sent EventoMDFe with its RetEventoMDFe reply under a procEventoMDFe root, with the
 * version attribute inherited from AtributoVersao. Both parts are plain settable properties with
 * no logic.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    [Serializable]
    [XmlRoot(ElementName = "procEventoMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class ProcEventoMDFe : AtributoVersao
    {
        [XmlElement(ElementName = "evento")]
        public EventoMDFe evento { get; set; }

        [XmlElement(ElementName = "retEvento")]
        public RetEventoMDFe retEvento { get; set; }

    }
}
