/*
 * Defines the room-grouping entry of the reports module: an icon, a registration colour, the
 * AgrupamentoQuarto module object, and a report list. The list always holds
 * ListaAgrupamentosQuarto and gains three Hunit reports only when Hunit settings are filled in.
 * The list is sorted by title after every addition, and AgrupamentoQuartoModulo is declared as a
 * dependency.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.AgrupamentoQuarto;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class AgrupamentoQuartosItemModulo : ItemModulo
    {
        public override IIcone Icone
        {
            get { return new IconeAgrupamentoQuarto(); }
        }

        public override ICor Cor
        {
            get { return new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros); }
        }

        public override Modulo Modulo
        {
            get { return new AgrupamentoQuarto(); }
        }

        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ListaAgrupamentosQuarto());

            // The three Hunit reports are added if any one of login, hotel code or password is
            // non-empty. For example, a login with a blank hotel code and password still adds
            // them.
            if (!HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.LoginHunit.Valor)
                || !HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.CodigoHotelHunit.Valor)
                || !HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.SenhaHunit.Valor)
                )
            {
                Relatorios.Adicionar(new ListaPortaisIntegradosHunit());
                Relatorios.Adicionar(new ListaQuartosSincronizadosHunit());
                Relatorios.Adicionar(new ListaPacotesPendentesAtualizacaoHunit());

            }

            // The sort runs after the conditional additions, so the Hunit reports fall into title
            // order among the others. PosicionarNoPrimeiro is called only after the sort.
            Relatorios.Ordenar(x => x.TituloRelatorio, null);
            Relatorios.PosicionarNoPrimeiro();

            SetarModuleDependency("AgrupamentoQuartoModulo");
        }
    }
}
