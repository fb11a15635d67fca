/*
 * Deserialization target for an MF-e Integrador reply: identifier, integrator status, the MF-e
 * Resposta and an optional Erro. Its root name is the same as IntegradorRetornoVfpe's, so the
 * reader's choice of type decides how the reply is read.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    [XmlRoot(ElementName="Integrador")]
    [System.Serializable]
    public class IntegradorRetornoMfe
    {
        [XmlElement("Identificador")]
        public Identificador Identificador { get; set; }

        [XmlElement("IntegradorResposta")]
        public IntegradorResposta IntegradorResposta { get; set; }

        [XmlElement("Resposta")]
        public RespostaMfe Resposta { get; set; }

        /// <summary>
        /// IsNullable makes a null Erro serialize as an element marked xsi:nil instead of being
        /// left out.
        /// </summary>
        [XmlElement("Erro", IsNullable = true)]
        public RespostaIntegradorErro Erro { get; set; }
    }
}
