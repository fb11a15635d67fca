/*
 * Drives the list screen for cardapio records on top of ListaSelecaoReferencia, which receives the
 * session, the add and update view names, the service and the active and inactive sources. Each
 * command works on the current selection: EnviarIfood sends the selected record through the
 * service channel behind a loader, and Duplicar reloads the selected record, strips its ids and
 * opens the add view prefilled. Two commands save or reset a local configuration listing which
 * cardapios this station shows, and both tell the user a restart is needed. OnParametroInformado
 * shows the checkboxes whose ticked rows feed ItensSelecionados.
 */
namespace Otus.Modulo.Cardapios.ViewModels {

    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
    using MelriRa.Application.Main.Dto.Cadastros.Grupos;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Config;
    using MelriRa.Infrastructure.Crosscutting.Extensions;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Infraestrutura.Interfaces;
    using Infraestrutura.Models;
    using Infraestrutura.ViewModels;
    using Infraestrutura.ViewModels.Options;
    using Prism.Regions;

    public class CardapioListaViewModel :
        ListaSelecaoReferencia<CardapioDto, CardapioViewModel, ICardapioModuleService, Cardapio> {

        /// <summary>
        /// The add and update view names come from the view types' Name, so renaming those classes
        /// changes the navigation targets handed to the base.
        /// </summary>
        public CardapioListaViewModel(ISessao sessao, IWService service, IEntityAtivos<CardapioDto, ICardapioModuleService> ativos, IEntityInativos<CardapioDto, ICardapioModuleService> inativos) : base(sessao, typeof(Views.CardapioFichaAdicionarView).Name, typeof(Views.CardapioFichaAtualizarView).Name, service, ativos, inativos) {
            OrdenarCardapioCommand = new DelegateCommand(OrdenarCardapio);
            EnviaIfoodCommand = new AsyncCommand(EnviarIfood, PodeEnviarIfood);
            // The search context is cast to OpcaoPaginacao to set 100 records per page for this
            // list.
            Pesquisa.Contexto.To<OpcaoPaginacao>().SetarRegistrosPorPagina(100);

            DuplicarCommand = new DelegateCommand(Duplicar, PodeDuplicar);
            MostrarSomenteCardapiosSelecionadosNesseLocalCommand = new DelegateCommand(MostrarCardapioLocal, PodeMostrarCardapioLocal);
            MostrarTodosOsCardapiosNesseLocalCommand = new DelegateCommand(MostrarTodosOsCardapiosNesseLocal, PodeMostrarTodosOsCardapiosNesseLocal);
        }

        private void OrdenarCardapio() {

            // Passes a callback that does nothing and no parameters, so nothing on this list
            // reacts when the ordering view closes.
            Navegar("OrdenarCardapioFichaView", b => { }, new NavigationParameters());
        }

        private Task EnviarIfood() {

            // The loader is hidden inside the continuation, on both the success and the failure
            // path.
            LoaderProcessoService.MostrarLoader("Processando...");
            // Returns the continuation task rather than the service task, so the AsyncCommand
            // stays busy until the loader is hidden and the dialog is handled. The id sent is the
            // selected DTO's.
            return _service
                .Canal<ICardapioModuleService, Task>(
                    service => 
                    service.EnviarCardapioIfoodAsync(Itens.Selecionado.Dto.Id)
                )
            .ContinueWith(
                task => 
                    ThreadPrincipal.Executar(
                        () => {

                        LoaderProcessoService.EsconderLoader();
                        // On a fault the exception is shown and the method returns early, so the
                        // confirmation dialog is never shown.
                        if (task.IsFaulted) {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        DialogoFactory.MostrarDialogoConfirma("Concluído!", false);
                    })
            );
        }

        /// <summary>
        /// Enabled only with a list, a valid selection and MostrarDeliveryOnline set on the
        /// selected DTO. For example, a selected cardapio with that flag false disables the
        /// command.
        /// </summary>
        private bool PodeEnviarIfood() {
            return 
                Itens.IsNotNull() && 
                Itens.SelecionadoValido && 
                Itens.Selecionado.Dto.MostrarDeliveryOnline;
        }

        /// <summary>
        /// Fetches the record through AtualizarDtoAsync instead of copying the list row. Any
        /// exception from the call, the id clearing or the navigation setup is caught below and
        /// shown, because an async void method cannot pass it to the command.
        /// </summary>
        protected async void Duplicar() {
            try {
                var cardapio = await _service.Canal<ICardapioModuleService, Task<CardapioDto>>(service => service.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));

                // The copy carries no id from the source record, and the loop below does the same
                // for each item.
                cardapio.LimparId();

                // ToListEmptyWhenNull turns a null ItensCardapio into an empty list, so a cardapio
                // with no items still duplicates.
                var itensCardapio = cardapio.ItensCardapio.ToListEmptyWhenNull();
                foreach (var item in itensCardapio)
                    item.LimparId();
                cardapio.ItensCardapio = new System.Collections.Generic.List<ItemCardapioDto>(itensCardapio);

                // ProjectedAsViewModel copies the DTO fields into the bindable properties before
                // the add view receives the view model.
                var viewModel = new CardapioViewModel(cardapio);
                viewModel.ProjectedAsViewModel();
                
                // The view model is passed under the key typeof(CardapioViewModel).Name. The list
                // state switches to addition only when the navigation result is true.
                Navegar(ViewAdicionarFicha, (NavigationResult navigationResult) => {

                    if (navigationResult.Result == true)
                        Itens.Estado.AlterarAdicao();
                }, 
                new NavigationParameters {
                    { typeof(CardapioViewModel).Name, viewModel}
                });
            }
            catch (System.Exception e) {

                HelperException.ShowLastException(e);

                return;
            }
        }

        /// <summary>
        /// Always true, so duplication is enabled at all times.
        /// </summary>
        private bool PodeDuplicar() => true;

        private void MostrarCardapioLocal() {
            
            // The old local configuration is reset before the new one is built. This means
            // selecting two cardapios saves a configuration with exactly those two references and
            // nothing left from before.
            ConfiguracaoCardapiosLocal.Redefinir();
            var cardapios = ItensSelecionados
                .Select(x =>  CardapioLocal.Criar().ComReferencia(x.Id)).ToListEmptyWhenNull();

            ConfiguracaoCardapiosLocal.Criar().ComCardapios(cardapios).Salvar();

            DialogoFactory.MostrarDialogoConfirma("O sistema deve ser reiniciado para assumir a configuração.", false);
        }

        /// <summary>
        /// Enabled only when at least one row is ticked. Its pair below needs none ticked, so while
        /// Itens is set exactly one of the two commands is enabled.
        /// </summary>
        private bool PodeMostrarCardapioLocal() => Itens != null && ItensSelecionados.Any(); 

        private void MostrarTodosOsCardapiosNesseLocal() {
            
            // Only resets the local configuration and saves nothing new.
            ConfiguracaoCardapiosLocal.Redefinir();
            DialogoFactory.MostrarDialogoConfirma("O sistema deve ser reiniciado para assumir a configuração.", false);
        }
        private bool PodeMostrarTodosOsCardapiosNesseLocal() => Itens != null && !ItensSelecionados.Any(); 

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters) {
            base.OnParametroInformado(sender, navigationParameters);

            // Set after the base has handled the parameters, making the selection checkboxes
            // visible on this list.
            CheckBoxVisibility = Visibility.Visible;
        }

        public ICommand OrdenarCardapioCommand { get; set; }
        public ICommand EnviaIfoodCommand { get; set; }
        public ICommand DuplicarCommand { get; set; }
        public ICommand MostrarSomenteCardapiosSelecionadosNesseLocalCommand { get; set; }
        public ICommand MostrarTodosOsCardapiosNesseLocalCommand { get; set; }
    }
}
