/*
 * Medicines section of an SNGPC body, with one list per kind of movement: receipts, consumer
 * sales, transfers and losses. Corpo forwards each add here. The receipt and sale lists exist from
 * construction, while the transfer and loss lists stay null until their first add. Each list item
 * serializes as its own element with no wrapping list element, so an empty or null list writes
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class Medicamentos
    {
        public Medicamentos()
        {
            EntradaMedicamentos = new List<EntradaMedicamentos>();
            SaidaMedicamentoVendaAoConsumidor = new List<SaidaMedicamentoVendaAoConsumidor>();
        }

        [XmlElement(ElementName = "entradaMedicamentos")]
        public List<EntradaMedicamentos> EntradaMedicamentos { get; set; }
        [XmlElement(ElementName = "saidaMedicamentoVendaAoConsumidor")]
        public List<SaidaMedicamentoVendaAoConsumidor> SaidaMedicamentoVendaAoConsumidor { get; set; }
        [XmlElement(ElementName = "saidaMedicamentoTransferencia")]
        public List<SaidaMedicamentoTransferencia> SaidaMedicamentoTransferencia { get; set; }
        [XmlElement(ElementName = "saidaMedicamentoPerda")]
        public List<SaidaMedicamentoPerda> SaidaMedicamentoPerda { get; set; }

        /// <summary>
        /// Adds without any checks, so null or duplicate entries are kept exactly as given.
        /// </summary>
        public void AdicionarEntradaMedicamento(EntradaMedicamentos entradaMedicamentos)
        {
            EntradaMedicamentos.Add(entradaMedicamentos);
        }

        public void AdicionarSaidaMedicamentoVendaAoConsumidor(SaidaMedicamentoVendaAoConsumidor saidaMedicamentoVendaAoConsumidor)
        {
            SaidaMedicamentoVendaAoConsumidor.Add(saidaMedicamentoVendaAoConsumidor);
        }

        public void AdicionarSaidaMedicamentoTransferencia(SaidaMedicamentoTransferencia saidaMedicamentoTransferencia)
        {
            // The list is created on first use, so reading the property before any transfer has
            // been added returns null.
            if (SaidaMedicamentoTransferencia == null) SaidaMedicamentoTransferencia = new List<SaidaMedicamentoTransferencia>();
            SaidaMedicamentoTransferencia.Add(saidaMedicamentoTransferencia);
        }

        public void AdicionarSaidaMedicamentoPerda(SaidaMedicamentoPerda saidaMedicamentoPerda)
        {
            if (SaidaMedicamentoPerda == null) SaidaMedicamentoPerda = new List<SaidaMedicamentoPerda>();
            SaidaMedicamentoPerda.Add(saidaMedicamentoPerda);
        }
    }
}
