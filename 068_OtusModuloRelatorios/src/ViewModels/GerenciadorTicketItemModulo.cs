/*
 * Defines the ticket-manager entry of the reports module. It adds TicketsPorSituacao and
 * ResumoDoTicket and declares GerenciadorTicketModulo as a dependency. The icon, an auxiliary
 * colour from the colour settings and a GerenciadorTicket module object are created anew on every
 * read.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Ticket;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class GerenciadorTicketItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new TicketsPorSituacao());
            Relatorios.Adicionar(new ResumoDoTicket());
            SetarModuleDependency("GerenciadorTicketModulo");
        }

        public override IIcone Icone
        {
            get { return new IconeGerenciadorTicket(); }
        }

        public override ICor Cor
        {
            get { return new CorAuxiliares(ConfiguracaoCores.Carregar().CodigoCorAuxiliares); }
        }

        public override Modulo Modulo
        {
            get { return new GerenciadorTicket(); }
        }
    }
}
