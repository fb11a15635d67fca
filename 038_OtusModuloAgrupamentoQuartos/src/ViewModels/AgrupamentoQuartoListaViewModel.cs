/*
 * List screen for room groupings. It passes the add and edit ficha view names and the
 * active/inactive sources to ListaSelecaoReferencia. It adds two commands. One opens a report
 * view. The other navigates to the Hunit send screen with the selected groupings. Each command's
 * CanExecute reads the session permissions, DadosSistema configuration and the current selection.
 */
using System.Linq;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Interfaces;
using Otus.Infraestrutura.ViewModels.ListaSelecao;
using Otus.Infraestrutura.ViewModels.Options;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Modulo.AgrupamentoQuartos.Views;
using Prism.Regions;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Interfaces;
using System.Windows.Input;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class AgrupamentoQuartoListaViewModel : ListaSelecaoReferencia<AgrupamentoQuartoDto, AgrupamentoQuartoViewModel, IAgrupamentoQuartoModuleService, MelriRa.Infrastructure.Crosscutting.Module.AgrupamentoQuarto>
    {
        public AgrupamentoQuartoListaViewModel(ISessao sessao
            , IWService service
            , IEntityAtivos<AgrupamentoQuartoDto, IAgrupamentoQuartoModuleService> ativos
            , IEntityInativos<AgrupamentoQuartoDto, IAgrupamentoQuartoModuleService> inativos)
            : base(sessao, typeof(AgrupamentoQuartoFichaAdicionarView).Name, typeof(AgrupamentoQuartoFichaAtualizarView).Name, service, ativos, inativos)
        {
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            EnviarQuartosHunitCommand = new DelegateCommand(EnviarQuartosHunit, PodeEnviarQuartosHunit);
        }

        private void Visualizar()
        {
            var navigationParameters = new NavigationParameters
            {
                {"ItemModuloCreator", 144}
            };
            Navegar("RelatorioFichaView", navigationResult =>
            {
            }, navigationParameters);
        }

        private bool PodeVisualizar()
        {
            // All three must hold: the report permission, an allowed Administrador or
            // AdministradorIndustria function, and the list not being in selection mode.
            return Sessao.VerificarPermissao<AgrupamentoQuarto, VisualizarRelatorio>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) && !PodeSelecionar();
        }

        private bool PodeEnviarQuartosHunit()
        {
            // The == true turns a null Itens or a null selection into false. The Hunit test
            // matches the one that adds the Hunit tab on the form: at least one of login, password
            // or hotel code must be set.
            return Itens?.ObterDtoItensSelecionados()?.Any() == true
                   && (!HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.LoginHunit.Valor)
                        || !HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.SenhaHunit.Valor)
                           || !HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.CodigoHotelHunit.Valor));
        }

        private void EnviarQuartosHunit()
        {
            var navigationParameters = new NavigationParameters
            {
                {nameof(EnviarQuartosHunitViewModel), new EnviarQuartosHunitViewModel(Itens.ObterDtoItensSelecionados())}
            };

            Navegar(nameof(EnviarQuartosHunitFichaView), navigationResult =>
            {
            }, navigationParameters);
            // The handler is attached after Navegar returns, so it responds to the next Navigated
            // event raised from that point.
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            // The handler detaches itself on its first call and does nothing else, so each
            // subscription fires at most once.
            NavigationService.Navigated -= NavigationServiceOnNavigated;
        }

        #region Propriedades

        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand EnviarQuartosHunitCommand { get; set; }

        #endregion
    }
}
