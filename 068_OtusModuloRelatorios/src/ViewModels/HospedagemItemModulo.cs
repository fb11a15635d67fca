/*
 * Defines the lodging entry of the reports module: a new icon, registration colour and Hospedagem
 * module object on each read. It has thirteen reports covering rooms, check-in and check-out
 * forecasts, meals, maintenance, finished or cancelled stays, and daily occupancy. The list is
 * sorted by title once every report is added, and two modules are declared as dependencies in one
 * call.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Hospedagem;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class HospedagemItemModulo : ItemModulo
    {
        public override IIcone Icone
        {
            get { return new IconeHospedagem(); }
        }

        public override ICor Cor
        {
            get { return new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros); }
        }

        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Hospedagem(); }
        }

        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ListaQuartos());
            Relatorios.Adicionar(new ListaQuartosPorDia());
            Relatorios.Adicionar(new PrevisaoCheckIn());
            Relatorios.Adicionar(new PrevisaoCheckOut());
            Relatorios.Adicionar(new PrevisaoRefeicao());
            Relatorios.Adicionar(new QuartosAbertosPorPessoa());
            Relatorios.Adicionar(new PrevisaoRefeicaoDiaria());
            Relatorios.Adicionar(new HistoricoManutencoes());
            Relatorios.Adicionar(new HospedagensFinalizadas());
            Relatorios.Adicionar(new HospedagensCanceladas());
            Relatorios.Adicionar(new FechamentoQuartos());
            Relatorios.Adicionar(new OcupacaoDiaria());
            Relatorios.Adicionar(new OcupacaoDiariaResumido());
            // Because the sort comes after all additions, a new report can be added anywhere above
            // and still land in place by its TituloRelatorio. PosicionarNoPrimeiro follows the
            // sort.
            Relatorios.Ordenar(x => x.TituloRelatorio, null);
            Relatorios.PosicionarNoPrimeiro();
            SetarModuleDependency("HospedagemModulo", "AgrupamentoQuartoModulo");
        }
    }
}
