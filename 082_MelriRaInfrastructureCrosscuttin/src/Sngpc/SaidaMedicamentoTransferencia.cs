/*
 * One outgoing transfer record, pairing a transfer invoice with its medicine lines and the
 * transfer date. It is added through Corpo.AdicionarSaidaMedicamentoTransferencia, which creates
 * the list in Medicamentos on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class SaidaMedicamentoTransferencia
    {
        public SaidaMedicamentoTransferencia()
        {
        }

        public SaidaMedicamentoTransferencia(NotaFiscalTransferenciaMedicamento notaFiscalTransferenciaMedicamento, IEnumerable<MedicamentoTransferencia> medicamentoTransferencia, DateTime dataTransferenciaMedicamento)
        {
            NotaFiscalTransferenciaMedicamento = notaFiscalTransferenciaMedicamento;
            // ToList copies the sequence into a list of its own, so the caller's collection can
            // change afterwards without affecting this record. A null input throws
            // ArgumentNullException.
            MedicamentoTransferencia = medicamentoTransferencia.ToList();
            DataTransferenciaMedicamento = dataTransferenciaMedicamento.ToString("yyyy-MM-dd");
        }

        [XmlElement(ElementName = "notaFiscalTransferenciaMedicamento")]
        public NotaFiscalTransferenciaMedicamento NotaFiscalTransferenciaMedicamento { get; set; }
        [XmlElement(ElementName = "medicamentoTransferencia")]
        public List<MedicamentoTransferencia> MedicamentoTransferencia { get; set; }
        [XmlElement(ElementName = "dataTransferenciaMedicamento")]
        public string DataTransferenciaMedicamento { get; set; }
    }
}
