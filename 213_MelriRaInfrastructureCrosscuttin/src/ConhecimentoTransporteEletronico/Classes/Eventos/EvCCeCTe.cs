/*
 * Builds the correction-letter event body that XML serialization writes as evCCeCTe in the cte
 * namespace. The constructor fixes descEvento and the condition-of-use text. Callers supply the
 * corrections as a list, and each entry is written as an infCorrecao element directly under the
 * root.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    /// <summary>
    /// Correction letter event (110110) of a transport document: the corrected fields and the
    /// fixed condition-of-use text that the layout requires.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte", ElementName = "evCCeCTe")]
    public class EvCCeCTe : EventoContainer
    {
        public EvCCeCTe()
        {
            descEvento = "Carta de Correcao";
            // The text is sent as written, so any edit to it changes the event XML.
            xCondUso = "A Carta de Correcao e disciplinada pelo Art. 58-B do CONVENIO/SINIEF 06/89: Fica permitida a utilizacao de carta de correcao, " +
                       "para regularizacao de erro ocorrido na emissao de documentos fiscais relativos a prestacao de servico de transporte, " +
                       "desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base de calculo, " +
                       "aliquota, diferenca de preco, quantidade, valor da prestacao;II - a correcao de dados cadastrais que implique mudanca do emitente, " +
                       "tomador, remetente ou do destinatario;III - a data de emissao ou de saida.";
        }

        /// <summary>
        /// A null list writes no infCorrecao element, and an empty list writes none either.
        /// </summary>
        [XmlElement(ElementName = "infCorrecao")]
        public List<InfCorrecao> InfCorrecao { get; set; }

        [XmlElement(ElementName = "xCondUso")]
        public string xCondUso { get; set; }
    }
}
