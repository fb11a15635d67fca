/*
 * Event payload whose constructor presets descEvento to the cancellation-of-disagreement wording.
 * Its only extra field, nProtEvPrestDes, is kept as text and written under the same name.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte", ElementName = "evCancPrestDesacordo")]
    public class EvCancPrestDesacordo : EventoContainer
    {
        public EvCancPrestDesacordo()
        {
            descEvento = "Cancelamento Prestação do Serviço em Desacordo";
        }

        [XmlElement(ElementName = "nProtEvPrestDes")]
        public string nProtEvPrestDes { get; set; }
    }
}
