/*
 * One stock receipt: the invoice, the medicine lines received with it and the receipt date as
 * yyyy-MM-dd text. It is added to a message through Corpo.AdicionarEntradaMedicamento.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class EntradaMedicamentos
    {
        public EntradaMedicamentos()
        {
        }

        public EntradaMedicamentos(NotaFiscalEntradaMedicamento notaFiscalEntradaMedicamento, IEnumerable<MedicamentoEntrada> medicamentoEntradas, DateTime dataRecebimentoMedicamento)
        {
            NotaFiscalEntradaMedicamento = notaFiscalEntradaMedicamento;
            // ToList copies the sequence into a new list, so later changes to the caller's source
            // do not reach this entry. A null sequence throws ArgumentNullException.
            MedicamentoEntrada = medicamentoEntradas.ToList();
            DataRecebimentoMedicamento = dataRecebimentoMedicamento.ToString("yyyy-MM-dd");
        }

        [XmlElement(ElementName = "notaFiscalEntradaMedicamento")]
        public NotaFiscalEntradaMedicamento NotaFiscalEntradaMedicamento { get; set; }
        [XmlElement(ElementName = "medicamentoEntrada")]
        public List<MedicamentoEntrada> MedicamentoEntrada { get; set; }
        [XmlElement(ElementName = "dataRecebimentoMedicamento")]
        public string DataRecebimentoMedicamento { get; set; }
    }
}
