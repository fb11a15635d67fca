/*
 * One medicine line of a loss record, held in SaidaMedicamentoPerda. Unlike the receipt line, it
 * has no ClasseTerapeutica field.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class MedicamentoPerda
    {
        public MedicamentoPerda()
        {
        }

        public MedicamentoPerda(string registroMsMedicamento, string numeroLoteMedicamento, decimal quantidadeMedicamento, int unidadeMedidaMedicamento)
        {
            RegistroMSMedicamento = registroMsMedicamento;
            NumeroLoteMedicamento = numeroLoteMedicamento;
            // decimal.ToInt32 truncates the quantity toward zero, so 10.6 becomes 10. Values
            // outside the int range throw OverflowException.
            QuantidadeMedicamento = decimal.ToInt32(quantidadeMedicamento);
            UnidadeMedidaMedicamento = unidadeMedidaMedicamento.ToString();
        }

        [XmlElement(ElementName =  "registroMSMedicamento")]
        public string RegistroMSMedicamento { get; set; }
        [XmlElement(ElementName = "numeroLoteMedicamento")]
        public string NumeroLoteMedicamento { get; set; }
        [XmlElement(ElementName = "quantidadeMedicamento")]
        public int QuantidadeMedicamento { get; set; }
        [XmlElement(ElementName = "unidadeMedidaMedicamento")]
        public string UnidadeMedidaMedicamento { get; set; }
    }
}
