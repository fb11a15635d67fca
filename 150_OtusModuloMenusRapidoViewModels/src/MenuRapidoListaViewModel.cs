/*
 * Drives the list of quick menus and its extra commands on top of ListaSelecaoReferencia, with add
 * and update sheets named after the two views. Each command has a guard built from session
 * permissions and the current selection. Visualizar and OrdenarMenu navigate to other views.
 * EnviarIfood sends the selected menu through the service. Duplicar reloads a menu, clears its ids
 * and opens it in the add sheet. The two "local" commands rewrite ConfiguracaoMenusRapidosLocal,
 * which takes effect only after a restart.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Modulo.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;

namespace Otus.Modulo.MenusRapido.ViewModels
{
    public class MenuRapidoListaViewModel : ListaSelecaoReferencia<MenuRapidoDto, MenuRapidoViewModel, IMenuRapidoModuleService, MelriRa.Infrastructure.Crosscutting.Module.MenuRapido>
    {
        #region Construtor
        public MenuRapidoListaViewModel(ISessao sessao, IWService service, IEntityAtivos<MenuRapidoDto, IMenuRapidoModuleService> ativos,
                                        IEntityInativos<MenuRapidoDto, IMenuRapidoModuleService> inativos)
            : base(sessao, typeof(Views.MenuRapidoFichaAdicionarView).Name,
                typeof(Views.MenuRapidoFichaAtualizarView).Name, service, ativos, inativos)
        {
            OrdenarMenuCommand = new DelegateCommand(OrdenarMenu, PodeOrdenarMenu);
            EnviaIfoodCommand = new AsyncCommand(EnviarIfood, PodeEnviarIfood);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            // Page size is fixed at 100 records through the paging options of the search context.
            HelperObject.To<OpcaoPaginacao>(Pesquisa.Contexto).SetarRegistrosPorPagina(100);
            DuplicarCommand = new DelegateCommand(Duplicar, PodeDuplicar);
            // This guard and the one for the next command are mutually exclusive. One needs at
            // least one item in ItensSelecionados and the other needs none, so only one is enabled
            // at a time.
            MostrarSomenteMenusSelecionadosNesseLocalCommand = new DelegateCommand(MostrarMenuLocal, PodeMostrarCardapioLocal);
            MostrarTodosOsMenusNesseLocalCommand = new DelegateCommand(MostrarTodosOsMenusNesseLocal, PodeMostrarTodosOsMenusNesseLocal);
        }
        #endregion

        #region Property
        public System.Windows.Input.ICommand OrdenarMenuCommand { get; set; }
        public System.Windows.Input.ICommand VisualizarRelatorioCommand { get; set; }
        public System.Windows.Input.ICommand EnviaIfoodCommand { get; set; }
        public System.Windows.Input.ICommand DuplicarCommand { get; set; }
        public System.Windows.Input.ICommand MostrarSomenteMenusSelecionadosNesseLocalCommand { get; set; }
        public System.Windows.Input.ICommand MostrarTodosOsMenusNesseLocalCommand { get; set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Método acionado quando parâmetro de navegação é informado
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            // Checkboxes are shown after the base handles the parameters; they feed
            // ItensSelecionados, which the local-menu commands read.
            CheckBoxVisibility = Visibility.Visible;
        }

        private void Visualizar()
        {
            // The window is maximized for the report, and the VoltarAction passed below restores
            // it when the report view goes back.
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();

            var navigationParameters = new NavigationParameters
            {
                {"ItemModuloCreator", ItensModuloMenu.Menu_Configuracao_CadastroBase_MenusRapidos},
                {"VoltarAction", new Action(() => HelperObject.To<ResolucaoBase>(Resolucao).Restaurar())}
            };

            Navegar("RelatorioFichaView", navigationResult => { }, navigationParameters);
        }
        private bool PodeVisualizar()
        {
            // Needs the VisualizarRelatorio permission, one of the two administrator functions,
            // and PodeSelecionar() returning false.
            return Sessao.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.MenuRapido, VisualizarRelatorio>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) && PodeSelecionar() == false;
        }
        private bool PodeOrdenarMenu()
        {
            return Itens != null && Sessao.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.MenuRapido, Atualizar>();
        }
        private void OrdenarMenu()
        {
            Navegar("OrdenarMenuFichaView", navigationResult =>
            {
            }, new NavigationParameters());
        }

        private Task EnviarIfood()
        {
            // The loader is hidden inside the continuation on the main thread on both the fault
            // and success paths, so it never stays on screen after the call ends.
            LoaderProcessoService.MostrarLoader("Processando...");
            // The Id is read from the selection when the command runs, not when the reply arrives.
            return _service.Canal(service => service.EnviarMenuIfoodAsync(Itens.Selecionado.Dto.Id))
                .ContinueWith(task => ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();
                    // A faulted call shows the exception and skips the "Concluído!" confirmation.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    DialogoFactory.MostrarDialogoConfirma("Concluído!", false, HorizontalAlignment.Center);
                }));
        }

        private bool PodeEnviarIfood()
        {
            // Mirrors the condition that shows the IfoodAbaViewModel tab in the form, and also
            // requires Atualizar permission and a valid selection.
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.MostrarDeliveryOnline && DadosSistema.IfoodDisponivel && Sessao.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.MenuRapido, Atualizar>();
        }

        /// <summary>
        /// Declared async void, so the try/catch is the only place its failures are reported;
        /// callers cannot await it.
        /// </summary>
        protected async void Duplicar()
        {
            try
            {
                // The selected DTO is refreshed from the service first, so the copy includes its
                // full item list.
                var dtoAtualizado = await _service.Canal(service => service.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));
                // Clearing the ids of the menu and of each item makes the copy a new record on
                // save instead of an update of the original.
                dtoAtualizado.LimparId();
                var itensMenu = dtoAtualizado.ItensMenuRapido.ToListEmptyWhenNull();
                foreach(var item in itensMenu)
                    item.LimparId();
                dtoAtualizado.ItensMenuRapido = new System.Collections.Generic.List<ItemMenuRapidoDto>(itensMenu);
                var navegarViewModel = new MenuRapidoViewModel(dtoAtualizado, this);
                navegarViewModel.ProjectedAsViewModel();
                // The prepared view model is passed as a navigation parameter keyed by its type
                // name. When the add sheet reports a true result, the list switches to its
                // addition state.
                Navegar(ViewAdicionarFicha, navigationResult =>
                {
                    if (navigationResult.Result == true)
                        Itens.Estado.AlterarAdicao();
                }, new NavigationParameters { { typeof(MenuRapidoViewModel).Name, navegarViewModel } });
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
        }
        private bool PodeDuplicar()
        {
            return Sessao.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.MenuRapido, Adicionar>();
        }

        private void MostrarMenuLocal()
        {
            // The stored configuration is reset before the selected ids are saved, so it holds
            // exactly the current selection. With an empty selection the guard keeps this command
            // disabled.
            ConfiguracaoMenusRapidosLocal.Redefinir();
            var menusRapidoLocals = ItensSelecionados.Select(x => MenuRapidoLocal.Criar().ComReferencia(x.Id)).ToListEmptyWhenNull();
            ConfiguracaoMenusRapidosLocal.Criar().ComMenusRapidos(menusRapidoLocals).Salvar();
            DialogoFactory.MostrarDialogoConfirma("O sistema deve ser reiniciado para assumir a configuração.", false, HorizontalAlignment.Center);
        }

        private bool PodeMostrarCardapioLocal()
        {
            return Itens != null && ItensSelecionados.Any() && Sessao.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.MenuRapido, Atualizar>();
        }
        private void MostrarTodosOsMenusNesseLocal()
        {
            // Resetting without saving any menus is what "show all menus here" means; like the
            // command above, it takes effect only after a restart.
            ConfiguracaoMenusRapidosLocal.Redefinir();
            DialogoFactory.MostrarDialogoConfirma("O sistema deve ser reiniciado para assumir a configuração.", false, HorizontalAlignment.Center);
        }

        private bool PodeMostrarTodosOsMenusNesseLocal()
        {
            return Itens != null && ItensSelecionados.Any() == false && Sessao.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.MenuRapido, Atualizar>();
        }

        #endregion
    }
}
