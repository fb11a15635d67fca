/*
 * One medicine line of an inventory. The constructor turns typed arguments into the values the XML
 * carries: the codes become strings and the quantity becomes a whole number.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Inventario
{
    [Serializable]
    public class MedicamentoEntradaInventario
    {
        public MedicamentoEntradaInventario()
        {
        }

        public MedicamentoEntradaInventario(int classeTerapeutica, string registroMsMedicamento, string numeroLoteMedicamento, decimal quantidadeMedicamento, int unidadeMedidaMedicamento)
        {
            // Int codes are written with ToString, so 7 becomes "7" with no zero padding.
            ClasseTerapeutica = classeTerapeutica.ToString();
            RegistroMSMedicamento = registroMsMedicamento;
            NumeroLoteMedicamento = numeroLoteMedicamento;
            // decimal.ToInt32 truncates toward zero, so 12.75 becomes 12, and it throws
            // OverflowException for values outside the int range.
            QuantidadeMedicamento = decimal.ToInt32(quantidadeMedicamento);
            UnidadeMedidaMedicamento = unidadeMedidaMedicamento.ToString();
        }


        [XmlElement(ElementName = "classeTerapeutica")]
        public string ClasseTerapeutica { get; set; }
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
