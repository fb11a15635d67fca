/*
 * Base screen logic for a movement record. It posts the movement through a service channel, looks
 * up a product or service from typed text or a barcode, and chains navigation to a stock view and
 * to an import-declaration view. Three pending-navigation fields are shared by these flows: the
 * deferred callback, the stock parameter and the import-declaration parameter. A pending import
 * declaration always runs before stock navigation. While the product list view is current, both
 * flows wait for a Navigated event that leaves it. CriarFormulario passes PesquisarProdutoServico
 * and Navegar to the form as delegates, so the form drives these flows.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Movimentacoes;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Views;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class FichaMovimentacaoBase<TViewModel, TService>
        : FichaBasePersistir<MovimentacaoDto, TViewModel>
        where TViewModel : class, IViewModelMovimentacao, new()
        where TService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        protected readonly IWService Service;
        protected readonly IAutenticacaoService AutenticacaoService;
        protected TViewModel ViewModel;
        protected readonly INotificacao Notificacao;
        /// <summary>
        /// Pending stock-navigation state: the callback runs only after _navegarCommandParameter is
        /// cleared, which happens when navigation to that view completes.
        /// </summary>
        private Action _callbackNavegar;
        private ISelecaoCommandParameter _navegarCommandParameter;
        private bool _efetivando;

        /// <summary>
        /// Non-null while an import-declaration navigation is pending or in progress; it holds back
        /// stock navigation until it is cleared.
        /// </summary>
        private SelecaoCommandParameter<IEnumerable<DeclaracaoImportacaoDto>> _navegarCommandParameterDi;

        protected FichaMovimentacaoBase(string titulo, IWService service,
            IAutenticacaoService autenticacaoService, INotificacao notificacao)
            : base(titulo)
        {
            Service = service;
            AutenticacaoService = autenticacaoService;
            Notificacao = notificacao;
        }

        public void NavegarView(NavigationParameters parameters, string view)
        {
            Navegar(view, result =>
            {

            }, parameters);
        }

        protected virtual async Task Efetivar()
        {
            // Set for the length of the call so that PodeFecharView refuses to close the view
            // while posting is in progress.
            _efetivando = true;

            // Posts the movement identified by the current DTO's Id, then reloads the screen with
            // the DTO the service returns.
            MovimentacaoDto movimentacaoDto = await Service.CanalAsync<TService, MovimentacaoDto>(service => service.EfetivarAsync(DtoAtualizado.Id));
            RefreshContent(movimentacaoDto);

            RetornarMensagemSucesso("Nota Fiscal efetivada com sucesso");
            _efetivando = false;
        }

        protected override bool PodeFecharView()
        {
            return base.PodeFecharView() && !_efetivando;
        }

        protected void PesquisarProdutoServico(string informacaoPesquisa,
            Action<ProdutoServicoEmpresaDto> callback)
        {
            try
            {
                // A 13-character text starting with "2" is handled as a barcode and converted to
                // an internal code. If the conversion yields null, the callback is not called.
                if (informacaoPesquisa.StartsWith("2") && informacaoPesquisa.Length == 13)
                {
                    var codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacaoPesquisa);

                    if (codigoInterno.IsNotNull())
                    {
                        var produto = Service.Canal((IProdutoServicoModuleService service) =>  service.ObterProdutoServicoEmpresaPorIdentificador(codigoInterno));
                        callback(produto);
                    }
                }
                else
                {
                    var produto = Service.Canal((IProdutoServicoModuleService service) => service.ObterProdutoServicoEmpresaPorIdentificador(informacaoPesquisa));

                    // A ProdutoServicoEmpresaDtoNull result means no match, so the product list
                    // view opens instead.
                    if (produto.IsNot<ProdutoServicoEmpresaDtoNull>())
                    {
                        // When the form is not a NotaFiscalEletronicaSaidaFormulario, the chain
                        // yields null and the else branch runs. In that branch validation gets
                        // true rather than the false used for outbound operations.
                        if (((MovimentacaoBaseDto)base.Formulario.To<NotaFiscalEletronicaSaidaFormulario>()?.Dto)?.NaturezaOperacao?.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Saida)
                        {
                            if (ViewModel.ValidarProdutoServicoSelecionado(informacaoPesquisa, false).Execute(produto))
                            {
                                callback(produto);
                            }
                        }
                        else
                            if (ViewModel.ValidarProdutoServicoSelecionado(informacaoPesquisa, true).Execute(produto))
                        {
                            callback(produto);
                        }
                    }
                    else
                    {
                        NavegarProdutoServicoListaView(informacaoPesquisa, callback);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowLastException("");
            }
        }

        private void NavegarProdutoServicoListaView(string informacaoPesquisa, Action<ProdutoServicoEmpresaDto> callback)
        {
            // The list view gets the same validation used for non-outbound movements, with the
            // search text added under "InformacaoPesquisa".
            var commandParameter = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>(
                nameof(ProdutoServicoListaView), callback, ViewModel.ValidarProdutoServicoSelecionado(informacaoPesquisa, true));

            commandParameter.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);

            // Only the parameter collection is passed on, and the completion action does nothing.
            Navegar(nameof(ProdutoServicoListaView), o => { }, commandParameter.Parametros);
        }

        /// <summary>
        /// Stores the request first, so that a deferred path can still perform it later. With an
        /// import declaration pending, NavegouDeclaracaoImportacao starts the stock navigation
        /// after that flow ends. If the product list view is current, the event handler does it
        /// instead.
        /// </summary>
        protected void Navegar(ISelecaoCommandParameter commandParameter, Action callback)
        {
            _callbackNavegar = callback;
            _navegarCommandParameter = commandParameter;

            if (_navegarCommandParameterDi.IsNotNull())
                return;
            if (VerificarNavegandoProdutoServicoListaView())
            {
                AssinarEventoFimNavegacaoProdutoServicoListaView();
                return;
            }
            NavegarEstoqueView();
        }

        private bool VerificarNavegandoProdutoServicoListaView()
        {
            // Compares the journal's current entry URI text with the view name.
            return NavigationService.Journal.CurrentEntry.Uri.ToString() == nameof(ProdutoServicoListaView);
        }

        private void AssinarEventoFimNavegacaoProdutoServicoListaView()
        {
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            // Navigations that land back on the product list are ignored, and so is the case where
            // nothing is pending. In both cases the handler stays subscribed.
            if (regionNavigationEventArgs.Uri.ToString() == nameof(ProdutoServicoListaView))
                return;

            if (_navegarCommandParameter.IsNull() && _navegarCommandParameterDi.IsNull())
                return;

            // Unsubscribes before navigating, so the navigation it starts does not re-enter this
            // handler.
            NavigationService.Navigated -= NavigationServiceOnNavigated;

            if (_navegarCommandParameterDi.IsNotNull())
            {
                NavegarDeclaracaoImportacaoView();
                return;
            }

            if (_navegarCommandParameter.IsNotNull())
                NavegarEstoqueView();
        }

        private void NavegarEstoqueView()
        {
            // Clearing the parameter on completion is what lets ProcessarCallbackEstoqueView
            // invoke the stored callback on the next parameter delivery.
            Navegar(_navegarCommandParameter.View, o =>
            {
                _navegarCommandParameter = null;
            }, _navegarCommandParameter.Parametros);
        }

        private void NavegarDeclaracaoImportacaoView()
        {
            Navegar(_navegarCommandParameterDi.View, o =>
            {
                // Subscribes only after the declaration view is reached, so that arriving there
                // does not count as leaving.
                NavigationService.Navigated += NavegouDeclaracaoImportacao;
            }, _navegarCommandParameterDi.Parametros);
        }

        private void NavegouDeclaracaoImportacao(object sender, RegionNavigationEventArgs e)
        {
            // Moving inside the declaration flow (its form view or the UF list) does not end it.
            // Any other URI is treated as leaving the flow.
            if (e.Uri.ToString() == nameof(Entradas.Views.NotaFiscalEletronicaEntrada.DeclaracaoImportacao.DeclaracaoImportacaoFichaView))
                return;
            if (e.Uri.ToString() == nameof(UFListaView))
                return;

            _navegarCommandParameterDi = null;

            NavigationService.Navigated -= NavegouDeclaracaoImportacao;

            // Runs any stock navigation that was deferred while the declaration flow was active.
            if (_navegarCommandParameter.IsNotNull())
                NavegarEstoqueView();
        }

        protected void DeclararImportacao(IEnumerable<DeclaracaoImportacaoDto> declaracoesImportacao,
            MovimentacaoDto movimentacao, Action<IEnumerable<DeclaracaoImportacaoDto>> callback)
        {
            // The declaration view model is built by reflection with the (declarations, movement)
            // constructor arguments and stored under its type name.
            var parametros = new SelecaoCommandParameter<IEnumerable<DeclaracaoImportacaoDto>>(
                nameof(Entradas.Views.NotaFiscalEletronicaEntrada.DeclaracaoImportacao.DeclaracaoImportacaoFichaView), callback, true);
            parametros.Parametros.Add(nameof(Entradas.ViewModels.NotaFiscalEletronicaEntrada.DeclaracaoImportacao.DeclaracaoImportacaoViewModel),
                Activator.CreateInstance(typeof(Entradas.ViewModels.NotaFiscalEletronicaEntrada.DeclaracaoImportacao.DeclaracaoImportacaoViewModel), declaracoesImportacao, movimentacao) as IViewModelPrincipal);

            // Recorded before the check, so that a later Navegar call sees the pending declaration
            // and defers stock navigation.
            _navegarCommandParameterDi = parametros;

            if (VerificarNavegandoProdutoServicoListaView())
            {
                AssinarEventoFimNavegacaoProdutoServicoListaView();
                return;
            }
            
            NavegarDeclaracaoImportacaoView();
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Reads the view model stored under the TViewModel type name; with no matching entry,
            // ViewModel becomes null. It is assigned before the base class processes the
            // parameters.
            ViewModel = navigationParameters[typeof(TViewModel).Name] as TViewModel;

            base.OnParametroInformado(sender, navigationParameters);

            ProcessarCallbackEstoqueView();
        }

        private void ProcessarCallbackEstoqueView()
        {
            // While stock navigation is still pending, the callback is held back. After it has
            // run, it is cleared so it fires only once.
            if (_navegarCommandParameter.IsNotNull())
                return;

            _callbackNavegar?.Invoke();
            _callbackNavegar = null;
        }

        protected override void CriarFormulario()
        {
            // The form type comes from the view model, and that type needs a constructor taking
            // these arguments in this order. The search and navigation methods are handed over as
            // delegates.
            Formulario = Activator.CreateInstance(ViewModel.ObterTipoFormulario(), ViewModel.MovimentacaoDto, Service, AutenticacaoService,
                new Action<string, Action<ProdutoServicoEmpresaDto>>(PesquisarProdutoServico),
                new Action<ISelecaoCommandParameter, Action>(Navegar), this) as IFormulario;
        }
    }
}
