/*
 * Defines the scheduling entry of the reports module. It supplies an icon, an auxiliary colour
 * read from the colour settings and the Agendamento module object. CriarRelatorios adds the single
 * ListaAgendamentos report and then names PessoaModulo and UsuarioModulo as dependencies. Every
 * property getter builds a fresh object on each read.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Agendamento;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class AgendamentoItemModulo : ItemModulo
    {
        public override IIcone Icone
        {
            get { return new IconeAgendamento(); }
        }

        public override ICor Cor
        {
            // ConfiguracaoCores.Carregar() runs on every read of Cor rather than once per
            // instance.
            get { return new CorAuxiliares(ConfiguracaoCores.Carregar().CodigoCorAuxiliares); }
        }

        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Agendamento(); }
        }
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ListaAgendamentos());

            SetarModuleDependency("PessoaModulo");
            SetarModuleDependency("UsuarioModulo");

        }
    }
}
