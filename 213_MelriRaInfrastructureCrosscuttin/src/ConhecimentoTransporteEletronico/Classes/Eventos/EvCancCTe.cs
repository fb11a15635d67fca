/*
 * Cancellation payload for DetEvento. The constructor presets descEvento to "Cancelamento",
 * leaving nProt and xJust for the caller to fill.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte", ElementName = "evCancCTe")]
    public class EvCancCTe : EventoContainer
    {
        public EvCancCTe()
        {
            descEvento = "Cancelamento";
        }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }

        [XmlElement(ElementName = "xJust")]
        public string xJust { get; set; }
    }
}
