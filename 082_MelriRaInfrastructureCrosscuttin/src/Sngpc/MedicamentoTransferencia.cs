/*
 * One medicine line of an outgoing transfer, held in SaidaMedicamentoTransferencia. It carries the
 * same four values as MedicamentoPerda.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class MedicamentoTransferencia
    {
        public MedicamentoTransferencia()
        {
        }

        public MedicamentoTransferencia(string registroMsMedicamento, string numeroLoteMedicamento, decimal quantidadeMedicamento, int unidadeMedidaMedicamento)
        {
            RegistroMSMedicamento = registroMsMedicamento;
            NumeroLoteMedicamento = numeroLoteMedicamento;
            // Truncation goes toward zero, so 1.99 becomes 1; fractions are dropped rather than
            // rounded. Out-of-range values throw OverflowException.
            QuantidadeMedicamento = decimal.ToInt32(quantidadeMedicamento);
            // The unit code is stored as its decimal digits, so 3 becomes "3".
            UnidadeMedidaMedicamento = unidadeMedidaMedicamento.ToString();
        }

        [XmlElement(ElementName = "registroMSMedicamento")]
        public string RegistroMSMedicamento { get; set; }
        [XmlElement(ElementName = "numeroLoteMedicamento")]
        public string NumeroLoteMedicamento { get; set; }
        [XmlElement(ElementName = "quantidadeMedicamento")]
        public int QuantidadeMedicamento { get; set; }
        [XmlElement(ElementName = "unidadeMedidaMedicamento")]
        public string UnidadeMedidaMedicamento { get; set; }
    }
}
