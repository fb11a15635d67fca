/*
 * Coordinates four relation tabs for the XML DF-e conversion step and holds the import, export and
 * confirm commands. The constructor shows the waiting view and subscribes to DadosCarregadosEvent.
 * The tabs are listed in Forms only after all four report their data loaded, and AguardandoEvent
 * is then published on the dispatcher captured at construction. Import and export act on whichever
 * tab is in FormSelecionado. Confirm needs all four tabs valid and tells each tab to confirm. It
 * then asks a question before navigating to the message view with ConversaoResumida set to true.
 */
#region

using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Models.XmlDfe;
using TalriBex.Module.Services.Interfaces;
using TalriBex.Module.Util;
using TalriBex.Module.ViewModels.Base;
using Microsoft.Practices.Unity;
using Prism.Events;
using Prism.Regions;

#endregion

namespace TalriBex.Module.ViewModels.XmlDfe
{
    public class RelacaoViewModel : BaseDetalheViewModel
    {
        /// <summary>
        /// The tabs are stored as TabItem so Forms can list them. The event and confirm code casts
        /// them to IRelacao to reach DadosCarregados and Confirmar.
        /// </summary>
        private readonly TabItem _produtoServicoViewModel;
        private readonly TabItem _relacaoProdutoFornecedorViewModel;
        private readonly TabItem _pagamentoRecebimentoViewModel;
        private readonly TabItem _relacaoCfopViewModel;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDialogoPerguntaService _dialogoPerguntaService;

        #region Propriedades Context

        private Visibility MostrarLoader => Visibility.Collapsed;

        /// <summary>
        /// Builds a new array on each read, with each button and its shortcut sharing one command
        /// object. The constructor reads it only after AssinarComandos has created the commands.
        /// </summary>
        private IEnumerable<Botao> Botoes
        {
            get
            {
                return new[]
                       {
                           new Botao(TipoBotao.TextoBotaoImportarArquivo, TipoBotao.ImportarArquivo, TipoBotao.ToolTipImportarArquivo, ImportarArquivoCommand),
                           new Botao(TipoBotao.TextoBotaoExportarArquivo, TipoBotao.ExportarArquivo, TipoBotao.ToolTipExportarArquivo, ExportarArquivoCommand),
                           new Botao(TipoBotao.TextoBotaoConfirmar, TipoBotao.Confirmar, TipoBotao.ToolTipConfirmar, ConfirmarCommand)
                       };
            }
        }

        private IEnumerable<Atalho> Atalhos
        {
            get
            {
                return new[]
                       {
                           new Atalho(TipoBotao.AtalhoImportarArquivo, ImportarArquivoCommand),
                           new Atalho(TipoBotao.AtalhoExportarArquivo, ExportarArquivoCommand),
                           new Atalho(TipoBotao.AtalhoConfirmar, ConfirmarCommand)
                       };
            }
        }

        public IEnumerable<TabItem> Forms { get; set; }

        /// <summary>
        /// The target of import and export. Nothing in this class assigns it, so it must be set
        /// from outside before those commands run, or they throw NullReferenceException.
        /// </summary>
        public IRelacao FormSelecionado { get; set; }

        public ICommand ImportarArquivoCommand { get; set; }

        public ICommand ExportarArquivoCommand { get; set; }

        public ICommand ConfirmarCommand { get; set; }

        #endregion

        public RelacaoViewModel(IUnityContainer container, IEventAggregator eventAggregator, IRegionManager regionManager, IDialogoPerguntaService dialogoPerguntaService,
                                RelacaoProdutoFornecedorViewModel relacaoProdutoFornecedorViewModel, ProdutoServicoViewModel produtoServicoViewModel,
                                PagamentoRecebimentoViewModel pagamentoRecebimentoViewModel, RelacaoCfopViewModel relacaoCfopViewModel)
            : base(container, eventAggregator, regionManager)
        {
            _eventAggregator = eventAggregator;
            _dialogoPerguntaService = dialogoPerguntaService;
            _relacaoProdutoFornecedorViewModel = relacaoProdutoFornecedorViewModel;
            _produtoServicoViewModel = produtoServicoViewModel;
            _pagamentoRecebimentoViewModel = pagamentoRecebimentoViewModel;
            _relacaoCfopViewModel = relacaoCfopViewModel;

            AssinarComandos();
            AssinarEventos();
            AtualizarContextTitulo("Conversão - Relação Produto e Serviço/Pagamentos e Recebimentos");
            AtualizaContextBotoes(Botoes);
            AtualizarContextAtalhos(Atalhos);
            AtualizarContextLoader(MostrarLoader);
            // Shows the waiting view. The matching AguardandoEvent is published by the
            // DadosCarregadosEvent handler once all four tabs are loaded.
            Navegar("AguardandoView", null, "AreaDialogo");
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this captures the dispatcher of
        /// the thread that builds the view model. The event handler uses it later to publish
        /// AguardandoEvent.
        /// </summary>
        private readonly System.Windows.Threading.Dispatcher _dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

        #region Métodos Privados

        private void AssinarComandos()
        {
            ImportarArquivoCommand = new DelegateCommand(ImportarArquivo);
            ExportarArquivoCommand = new DelegateCommand(ExportarArquivo);
            ConfirmarCommand = new DelegateCommand(Confirmar, PodeConfirmar);
        }

        private void AssinarEventos()
        {
            // Runs on every DadosCarregadosEvent and returns early until all four tabs report
            // loaded. Example: after three tabs have loaded it returns, and the fourth load passes
            // the check. Any later event also passes, reassigning Forms and publishing again. The
            // hard casts throw InvalidCastException for a tab that does not implement IRelacao.
            _eventAggregator.GetEvent<DadosCarregadosEvent>().Subscribe(() =>
                                                                        {
                                                                            if (!((IRelacao)_produtoServicoViewModel).DadosCarregados ||
                                                                                !((IRelacao)_relacaoProdutoFornecedorViewModel).DadosCarregados ||
                                                                                !((IRelacao)_pagamentoRecebimentoViewModel).DadosCarregados ||
                                                                                !((IRelacao)_relacaoCfopViewModel).DadosCarregados)
                                                                            {
                                                                                return;
                                                                            }
                                                                            AtualizarContextForms();
                                                                            // Prism's Subscribe without a thread option runs the
                                                                            // handler on the publisher's thread, so Forms is set
                                                                            // there. Invoke then marshals the publish
                                                                            // synchronously onto the captured dispatcher.
                                                                            _dispatcher.Invoke(() =>
                                                                                               {
                                                                                                   _eventAggregator.GetEvent<AguardandoEvent>().Publish();
                                                                                               });
                                                                        });
        }

        private void AtualizarContextForms()
        {
            // RelacaoProdutoFornecedorViewModel comes first in the tab list, ahead of
            // ProdutoServicoViewModel. RaisePropertyChanged is needed because Forms is an auto
            // property set after construction, so bindings would not otherwise see it.
            Forms = new[]
                    {
                        _relacaoProdutoFornecedorViewModel,
                        _produtoServicoViewModel,
                        _pagamentoRecebimentoViewModel,
                        _relacaoCfopViewModel
                    };
            RaisePropertyChanged(() => Forms);
        }

        private void ImportarArquivo()
        {
            FormSelecionado.ImportarArquivo();
        }

        private void ExportarArquivo()
        {
            FormSelecionado.ExportarArquivo();
        }

        private bool PodeConfirmar()
        {
            // All four tabs must be valid. One invalid tab disables Confirm, and with it the
            // Confirm button and its shortcut.
            return _produtoServicoViewModel.IsValid && _relacaoProdutoFornecedorViewModel.IsValid && _pagamentoRecebimentoViewModel.IsValid && _relacaoCfopViewModel.IsValid;
        }

        /// <summary>
        /// Each tab's Confirmar runs before the question is shown, so it has already happened
        /// whatever the answer. The as casts with ?. skip any tab that does not implement IRelacao,
        /// unlike the hard casts in the event handler.
        /// </summary>
        private void Confirmar()
        {
            (_produtoServicoViewModel as IRelacao)?.Confirmar();
            (_relacaoProdutoFornecedorViewModel as IRelacao)?.Confirmar();
            (_pagamentoRecebimentoViewModel as IRelacao)?.Confirmar();
            (_relacaoCfopViewModel as IRelacao)?.Confirmar();

            // Navigation to MensagemView in AreaTrabalhoModulo, with ConversaoResumida set to
            // true, is passed as the question's action rather than run here.
            _dialogoPerguntaService.RegistrarPergunta("Caso não tenha preenchido as informações solicitadas, não será possivel altera-las manualmente pelo sistema, deseja prosseguir para o processo de conversão?", () =>
                                                                                                                                                                                                                                   {
                                                                                                                                                                                                                                       Navegar("MensagemView", new NavigationParameters
                                                                                                                                                                                                                                                               {
                                                                                                                                                                                                                                                                   {
                                                                                                                                                                                                                                                                       "ConversaoResumida", true
                                                                                                                                                                                                                                                                   }
                                                                                                                                                                                                                                                               }, "AreaTrabalhoModulo");
                                                                                                                                                                                                                                   });
        }

        #endregion
    }
}
