/*
 * One received medicine line inside an EntradaMedicamentos. The constructor turns typed arguments
 * into XML values: the class and unit codes become strings and the quantity becomes a whole
 * number.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class MedicamentoEntrada
    {
        public MedicamentoEntrada()
        {
        }

        public MedicamentoEntrada(int classeTerapeutica, string registroMsMedicamento, string numeroLoteMedicamento, decimal quantidadeMedicamento, int unidadeMedidaMedicamento)
        {
            // Codes are written with plain ToString, so 5 stays "5" without zero padding.
            ClasseTerapeutica = classeTerapeutica.ToString();
            RegistroMSMedicamento = registroMsMedicamento;
            NumeroLoteMedicamento = numeroLoteMedicamento;
            // decimal.ToInt32 truncates toward zero, so 3.9 becomes 3 and -0.5 becomes 0. It
            // throws OverflowException beyond the int range.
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
