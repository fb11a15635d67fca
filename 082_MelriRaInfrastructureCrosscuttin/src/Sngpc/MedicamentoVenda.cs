/*
 * One medicine line of a consumer sale, held in SaidaMedicamentoVendaAoConsumidor. Besides the
 * values it shares with the loss and transfer lines, it carries UsoProlongado, which is taken as a
 * string and written unchanged.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class MedicamentoVenda
    {
        public MedicamentoVenda()
        {
        }

        public MedicamentoVenda(string usoProlongado, string registroMsMedicamento, string numeroLoteMedicamento, decimal quantidadeMedicamento, int unidadeMedidaMedicamento)
        {
            UsoProlongado = usoProlongado;
            RegistroMSMedicamento = registroMsMedicamento;
            NumeroLoteMedicamento = numeroLoteMedicamento;
            // decimal.ToInt32 drops the fraction, so a quantity of 2.5 is reported as 2. It throws
            // OverflowException past the int range.
            QuantidadeMedicamento = decimal.ToInt32(quantidadeMedicamento);
            UnidadeMedidaMedicamento = unidadeMedidaMedicamento.ToString();
        }

        [XmlElement(ElementName = "usoProlongado")]
        public string UsoProlongado { get; set; }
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
