/*
 * Body of an SNGPC message with a medicines section and an inputs section with no members, both
 * created in the constructor. Every Adicionar method forwards to the matching Medicamentos method,
 * so callers add entries through Corpo while the lists live only in Medicamentos.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class Corpo
    {

        public Corpo()
        {
            Medicamentos = new Medicamentos();
            Insumos = new Insumos();
        }

        [XmlElement(ElementName = "medicamentos")]
        public Medicamentos Medicamentos { get; set; }
        [XmlElement(ElementName = "insumos")]
        public Insumos Insumos { get; set; }

        /// <summary>
        /// None of the four add methods keeps state of its own. They rely on Medicamentos not
        /// having been set to null after construction.
        /// </summary>
        public void AdicionarEntradaMedicamento(EntradaMedicamentos entradaMedicamentos)
        {
            Medicamentos.AdicionarEntradaMedicamento(entradaMedicamentos);
        }

        public void AdicionarSaidaMedicamentoVendaAoConsumidor(SaidaMedicamentoVendaAoConsumidor saidaMedicamentoVendaAoConsumidor)
        {
            Medicamentos.AdicionarSaidaMedicamentoVendaAoConsumidor(saidaMedicamentoVendaAoConsumidor);
        }

        public void AdicionarSaidaMedicamentoTransferencia(SaidaMedicamentoTransferencia saidaMedicamentoTransferencia)
        {
            Medicamentos.AdicionarSaidaMedicamentoTransferencia(saidaMedicamentoTransferencia);
        }

        public void AdicionarSaidaMedicamentoPerda(SaidaMedicamentoPerda saidaMedicamentoPerda)
        {
            Medicamentos.AdicionarSaidaMedicamentoPerda(saidaMedicamentoPerda);
        }
    }
}
