/*
 * Disagreement event payload whose constructor presets descEvento. indDesacordoOper is an int, so
 * it is always written, as 0 when unset, while xObs is left out when null.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte", ElementName = "evPrestDesacordo")]
    public class EvPrestDesacordo : EventoContainer
    {
        public EvPrestDesacordo()
        {
            descEvento = "Prestação do Serviço em Desacordo";
        }

        [XmlElement(ElementName = "indDesacordoOper")]
        public int indDesacordoOper { get; set; }

        [XmlElement(ElementName = "xObs")]
        public string xObs { get; set; }
    }
}
