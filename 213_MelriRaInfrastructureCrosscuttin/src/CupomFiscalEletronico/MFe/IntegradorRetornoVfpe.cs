/*
 * VFP-e counterpart of IntegradorRetornoMfe. It has a RespostaVfpe reply, and Erro is read as a
 * code and value pair whose Valor becomes the exception message in IntegradorFiscalRetornoVfpe.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    [XmlRoot(ElementName = "Integrador")]
    [System.Serializable]
    public class IntegradorRetornoVfpe
    {
        [XmlElement("Identificador")]
        public Identificador Identificador { get; set; }

        [XmlElement("IntegradorResposta")]
        public IntegradorResposta IntegradorResposta { get; set; }

        [XmlElement("Resposta")]
        public RespostaVfpe Resposta { get; set; }

        [XmlElement("Erro")]
        public IntegradorResposta Erro { get; set; }
    }
}
