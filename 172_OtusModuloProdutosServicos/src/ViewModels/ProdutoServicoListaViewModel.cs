/*
 * Drives the product and service list screen: it extends the shared reference-selection list and
 * adds product actions such as duplicating, stock adjustment, ICMS ST balance, technical sheets,
 * e-Pharma price files, labels and WhatsApp sharing. Two views of the data are kept side by side:
 * Itens holds full ProdutoServicoEmpresaDto items from the base search, and DataObservable holds
 * paged summary rows that are shown while EsconderListagem is true. Each "PelaListagem" action
 * first loads the full DTO for the summary row the grid has selected into Itens through
 * CarregarItemSelecionadoListagem, then reuses the matching Itens-based action. Server work goes
 * through _service.Canal, and ContinueWith callbacks go back to the UI thread through
 * ThreadPrincipal.Executar. Grid layouts are saved and restored as XML files in a
 * LayoutsProdutoServico folder, and two event subscriptions are released on logoff or in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Acessos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.MenuOpcoes.Gestoes.CadastrosBasicos;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AcessosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions.Export;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Module.Meta.Common;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.States;
using MelriRa.Infrastructure.Crosscutting.Mvvm.States.EstadoViews;
using MelriRa.Infrastructure.Crosscutting.Opcoes;
using MelriRa.Infrastructure.Crosscutting.Report.Base;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Style.GridControls;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using Microsoft.Win32;
using NClone;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Helpers;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Infraestrutura.ViewModels.Options.DadosEstaticos;
using Otus.Infraestrutura.ViewModels.Options.FiltrosPesquisas.GestaoEmpresarial;
using Otus.Infraestrutura.ViewModels.OpUnicaSelec;
using Otus.Infraestrutura.ViewModels.Permissoes;
using Otus.Modulo.ProdutosServicos.Properties;
using Otus.Modulo.ProdutosServicos.Reports;
using Otus.Modulo.ProdutosServicos.Services;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;
using Otus.Modulo.ProdutosServicos.ViewModels.ConsultasProdutos;
using Otus.Modulo.ProdutosServicos.ViewModels.ControleVasilhames;
using Otus.Modulo.ProdutosServicos.ViewModels.Estoques;
using Otus.Modulo.ProdutosServicos.ViewModels.Imagens;
using Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes;
using Otus.Modulo.ProdutosServicos.ViewModels.SaldosIcmsStRetido;
using Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro;
using Otus.Modulo.ProdutosServicos.Views;
using Otus.Modulo.ProdutosServicos.Views.AlteracoesPreco;
using Otus.Modulo.ProdutosServicos.Views.SaldosIcmsStRetido;
using Prism.Regions;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public partial class ProdutoServicoListaViewModel : ListaSelecaoReferencia<ProdutoServicoEmpresaDto, ProdutoServicoViewModel, IProdutoServicoModuleService, ProdutoServico>,
        IGridControlPesquisa, IViewModelImprimirGrid
    {
        /// <summary>
        /// Queues the paged summary searches made by ExecutarPesquisa. It runs the server call as a
        /// work delegate, then calls a completion callback that receives either the outcome or an
        /// Exception.
        /// </summary>
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Used only by Imprimir, which prints the grid found in the given view element, with this
        /// instance as the source of the report titles.
        /// </summary>
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        /// <summary>
        /// While true, ExecutarPesquisa returns at once and ListarTodos is disabled. ListarTodos
        /// sets it after loading every record, and entering listing mode in AlterarTipoListagem
        /// clears it.
        /// </summary>
        private bool _desativarPesquisaScrollChanged;
        /// <summary>
        /// Subscription handle from AssinarEventos for price changes made in the listing. It is
        /// disposed on logoff and in Dispose.
        /// </summary>
        private IDisposable _disposableAlterouPrecoVenda;
        /// <summary>
        /// Subscription handle from AssinarEventos for edit requests raised from the listing. It is
        /// disposed on logoff and in Dispose.
        /// </summary>
        private IDisposable _disposableSolicitouEdicaoItem;
        /// <summary>
        /// Set after the first CarregarLayoutPadrao call, so later calls skip reloading the default
        /// layout. Nothing in this class sets it back to false.
        /// </summary>
        private bool _carregouLayout;

        /// <summary>
        /// The add and update ficha view names passed to base become ViewAdicionarFicha and
        /// ViewAtualizarFicha, which Duplicar and EditarPelaListagem use. The two filters supply
        /// the base lists of active and inactive records.
        /// </summary>
        public ProdutoServicoListaViewModel(ISessao sessao, IWService service,
                IEntityAtivosFiltroProdutoServico<ProdutoServicoEmpresaDto, IProdutoServicoModuleService> ativos,
                IEntityInativosFiltroProdutoServico<ProdutoServicoEmpresaDto, IProdutoServicoModuleService> inativos,
                IExecutarProcessoService executarProcessoService,
                IImpressaoRelatorioService impressaoRelatorioService)
            : base(sessao, nameof(ProdutoServicoFichaAdicionarView), nameof(ProdutoServicoFichaAtualizarView), service,
            ativos, inativos)
        {
            _executarProcessoService = executarProcessoService;
            _impressaoRelatorioService = impressaoRelatorioService;
            // The base search's page size comes from a system setting. It is cast to short, so a
            // setting above 32767 would wrap.
            Pesquisa.To<PesquisaPaginacao>()
                .SetarRegistrosPorPagina((short)DadosSistema.RegistrosPorPaginaProdutoServico);

            // Every command is built here, so the bound view finds them before it first reads
            // them. AsyncCommand wraps the Task-returning handlers. The PelaListagem variants act
            // on the summary grid's selection instead of Itens.
            DuplicarCommand = new AsyncCommand(Duplicar, PodeDuplicar);
            AtualizarPrecosCommand = new DelegateCommand(AtualizarPrecos, PodeAtualizarPrecos);
            OutrasInformacoesCommand = new DelegateCommand(ObterOutrasInformacoes, PodeObterOutrasInformacoes);
            ExibirEstoquesCommand = new DelegateCommand(ExibirEstoques, PodeExibirEstoques);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            GerarPrecosEPharmaCommand = new AsyncCommand(GerarPrecos, PodeGerarPrecos);
            ImprimirFichaTecnicaCommand = new DelegateCommand(ImprimirFichaTecnica, PodeImprimirFichaTecnica);
            AjustarEstoqueCommand = new DelegateCommand(AjustarEstoque, PodeAjustarEstoque);
            GerenciarIcmsStRetidoCommand = new DelegateCommand(GerenciarIcmsStRetido, PodeGerenciarIcmsStRetido);
            ConsultarProdutoCommand = new AsyncCommand(ConsultarProdutoAsync, PodeConsultarProduto);
            ExibirImagemCommand = new DelegateCommand(ExibirImagem, PodeExibirImagem);
            ControlarVasilhameCommand = new DelegateCommand(ControlarVasilhame, PodeControlarVasilhame);
            VisualizarEstoqueCommand = new DelegateCommand(VisualizarEstoque, PodeVisualizarEstoque);
            GerarEtiquetaCommand = new DelegateCommand(GerarEtiqueta, PodeGerarEtiqueta);
            // This command has no can-execute delegate, so it is always enabled. The same holds
            // for the listing variant below. Errors thrown inside the handler are not caught in
            // this class.
            CompartilharProdutoWhatsAppCommand = new AsyncCommand(CompartilharProdutoWhatsApp, useCommandManager: true);
            AlterarTipoListagemCommand = new DelegateCommand(AlterarTipoListagem);
            ListarTodosCommand = new DelegateCommand(ListarTodos, PodeListarTodos);
            ImprimirCommand = new DelegateCommand<object>(Imprimir);
            CarregarLayoutCommand = new DelegateCommand<object>(CarregarLayout);
            SalvarLayoutCommand = new DelegateCommand<object>(SalvarLayout);
            CarregarLayoutPadraoCommand = new DelegateCommand<object>(CarregarLayoutPadrao);
            DefinirLayoutPadraoCommand = new DelegateCommand<object>(DefinirLayoutPadrao);
            EditarPelaListagemCommand = new AsyncCommand(EditarPelaListagem, PodeEditarPelaListagem);
            DuplicarPelaListagemCommand = new AsyncCommand(DuplicarPelaListagem, PodeDuplicarPelaListagem);
            OutrasInformacoesPelaListagemCommand = new DelegateCommand(ObterOutrasInformacoesPelaListagem, PodeObterOutrasInformacoesPelaListagem);
            ExibirEstoquesPelaListagemCommand = new DelegateCommand(ExibirEstoquesPelaListagem, PodeExibirEstoquesPelaListagem);
            ExibirImagemPelaListagemCommand = new DelegateCommand(ExibirImagemPelaListagem, PodeExibirImagemPelaListagem);
            GerarEtiquetaPelaListagemCommand = new DelegateCommand(GerarEtiquetaPelaListagem, PodeGerarEtiquetaPelaListagem);
            CompartilharProdutoWhatsAppPelaListagemCommand = new AsyncCommand(CompartilharProdutoWhatsAppPelaListagem, useCommandManager: true);
            SelecionarMultiplosCommand = new DelegateCommand<object>(SelecionarMultiplos, PodeSelecionarMultiplos);
            AjustarEstoquePelaListagemCommand = new DelegateCommand(AjustarEstoquePelaListagem, PodeAjustarEstoquePelaListagem);
            ControlarVasilhamePelaListagemCommand = new DelegateCommand(ControlarVasilhamePelaListagem, PodeControlarVasilhamePelaListagem);
            AbrirLinkCommand = new DelegateCommand<string>(AbrirLink);

            // On logoff, both event subscriptions are released, so price-change and edit-request
            // events stop reaching this instance even if it stays alive.
            DadosSistema.GetEventPublisher().GetEvent<ExecutouLogOffEvent>().Subscribe(deslogou =>
            {
                _disposableSolicitouEdicaoItem?.Dispose();
                _disposableAlterouPrecoVenda?.Dispose();
            });
            // The subscriptions are made last, after every command they rely on (such as
            // EditarPelaListagemCommand's handler) has been set up.
            AssinarEventos();
        }

        /// <summary>
        /// The factory builds the consultation service asynchronously, and the new
        /// ConsultaProdutoViewModel rides in the navigation parameters. The product chosen there
        /// comes back through the Navigated handler, which calls Adicionar.
        /// </summary>
        private async Task ConsultarProdutoAsync()
        {
            LoaderProcessoService.MostrarLoader(@"Processando...");
            var consultaProdutoService = await ConsultaProdutoServiceFactory.Init().Criar();
            var parametros = new NavigationParameters();
            parametros.Add(typeof(ConsultaProdutoViewModel).Name, new ConsultaProdutoViewModel(consultaProdutoService));
            Navegar(nameof(ProdutoServicoFichaConsultaView), navigationResult => { }, parametros);
            // The handler is attached only after Navegar, so it reacts to later navigations. It
            // stays attached until a navigation back to the list view carries a product.
            NavigationService.Navigated += NavigationServiceOnNavigated;
            LoaderProcessoService.EsconderLoader();
        }

        /// <summary>
        /// Ignores navigations that do not target ProdutoServicoListaView or that lack a
        /// ProdutoServicoEmpresaDto under "ConsultaProduto". Because of this, a return without a
        /// chosen product leaves the handler attached for the next one.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            var produtoServico = regionNavigationEventArgs.NavigationContext.Parameters["ConsultaProduto"] as ProdutoServicoEmpresaDto;

            if (regionNavigationEventArgs.Uri.OriginalString != nameof(ProdutoServicoListaView) || produtoServico == null)
                return;

            // Detaches before calling Adicionar, so the same consultation cannot add the product
            // twice.
            NavigationService.Navigated -= NavigationServiceOnNavigated;
            Adicionar(produtoServico);
        }

        /// <summary>
        /// The consultation always ends in Adicionar, so it uses the same rule as adding.
        /// </summary>
        private bool PodeConsultarProduto()
        {
            return PodeAdicionar();
        }

        /// <summary>
        /// Passes the selected DTO to the label view under the key "dto". A true result marks Itens
        /// as being in the addition state.
        /// </summary>
        private void GerarEtiqueta()
        {
            Navegar("EtiquetaImpressaoFichaView", navigationResult =>
            {
                if (navigationResult.Result == true)
                {
                    Itens.Estado.AlterarAdicao();
                }
            },
            new NavigationParameters
            {
                {"dto", Itens.Selecionado.Dto},
            });
        }

        private bool PodeGerarEtiqueta()
        {
            return DadosSistema.PodeGerarEtiqueta;
        }

        /// <summary>
        /// The balance is fetched asynchronously. The continuation runs off the UI thread, so all
        /// UI work is sent to ThreadPrincipal.Executar. The loader is hidden first, so it goes away
        /// on both the error path and the success path.
        /// </summary>
        private void GerenciarIcmsStRetido()
        {
            LoaderProcessoService.MostrarLoader(@"Processando...");
            _service.Canal(service => service.ObterSaldoIcmsStRetido(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.EsconderLoader();
                        if (task.IsFaulted)
                        {
                            task.Exception.ShowLastException();
                            return;
                        }

                        var saldoIcmsStRetido = task.Result;
                        // The returned balance gets the selected item's current stock quantity as
                        // its remaining balance, plus the item's text. It is the same object as
                        // task.Result, so the view model built below sees these values.
                        saldoIcmsStRetido.SaldoRestante = Itens.Selecionado.Dto.ProdutoEmpresa.Estoque.Quantidade;
                        saldoIcmsStRetido.ToText = Itens.Selecionado.Dto.ProdutoServico.ToText;
                        Navegar(nameof(GerenciarIcmsStRetidoFichaView), navigationResult => { },
                            new NavigationParameters { { nameof(SaldoIcmsStRetidoViewModel), new SaldoIcmsStRetidoViewModel(task.Result) } });
                    });
                });
        }

        /// <summary>
        /// Not offered for MEI companies or for service items, which is the opposite of
        /// PodeAjustarEstoque: a company sees either one action or the other.
        /// </summary>
        private bool PodeGerenciarIcmsStRetido()
        {
            return PodeEditar() && Itens.IsNotNull() &&
                Itens.SelecionadoValido &&
                !DadosSistema.IsMEI &&
                Itens.Selecionado.Dto.ProdutoServico.Tipo != TipoProdutoServico.Servico;
        }

        /// <summary>
        /// Stock can only be adjusted by MEI companies with the PermitirAjustarEstoque permission,
        /// on a non-service item whose stock is either normal or grade-based. Any other stock type
        /// disables the command.
        /// </summary>
        private bool PodeAjustarEstoque()
        {
            return DadosSistema.IsMEI &&
                DadosSistema.VerificarPermissao<ProdutoServico, PermitirAjustarEstoque>() &&
                Itens.IsNotNull() &&
                Itens.SelecionadoValido &&
                (Itens.Selecionado.Dto.ProdutoEmpresa.Estoque.IsNormal || Itens.Selecionado.Dto.ProdutoEmpresa.Estoque.Is<EstoqueGradeDto>()) &&
                Itens.Selecionado.Dto.ProdutoServico.Tipo != TipoProdutoServico.Servico;
        }

        /// <summary>
        /// Set by the grade path of AjustarEstoque. Its EstoqueCommandParameter supplies the
        /// navigation parameters for the grade screen.
        /// </summary>
        public TipoEstoqueBaseViewModel TipoEstoque { get; set; }

        /// <summary>
        /// Grade stock opens the grade screen, and the save happens later in
        /// NavigationServiceOnNavigatedGrade. Normal stock asks for a new decimal quantity and
        /// sends it straight to the server.
        /// </summary>
        private void AjustarEstoque()
        {
            if (Itens.Selecionado.Dto.ProdutoEmpresa.Estoque.Is<EstoqueGradeDto>())
            {
                try
                {
                    var estoqueGradeDtoModificacao = Itens.Selecionado.Dto.ProdutoEmpresa.Estoque.To<EstoqueGradeDto>();
                    // Turns on PodeAdicionarEstoqueInicial on the grade stock and on each grade's
                    // stock before they are wrapped, so the grade screen accepts quantities.
                    estoqueGradeDtoModificacao.PodeAdicionarEstoqueInicial = true;

                    estoqueGradeDtoModificacao.Grades.ForEach(dto =>
                    {
                        dto.Estoque.PodeAdicionarEstoqueInicial = true;
                    });

                    TipoEstoque = new TipoEstoqueGradeViewModel<GradePrincipalAjusteEstoqueViewModel>(estoqueGradeDtoModificacao);
                    TipoEstoque.SetarEstoqueProdutoEmpresa(estoqueGradeDtoModificacao);
                    ((ViewModelBase<EstoqueDto>)TipoEstoque).ProjectedAsViewModel();
                    Navegar("GradeFichaView", result => { }, TipoEstoque.EstoqueCommandParameter.Parametros);
                    // Hooked after Navegar, so the next navigation (leaving the grade screen)
                    // triggers the save of the grade stock.
                    NavigationService.Navigated += NavigationServiceOnNavigatedGrade;
                }
                catch (Exception e)
                {
                    // The error is written to the console and rethrown, so it still reaches the
                    // command's caller.
                    Console.WriteLine(e);
                    throw;
                }
                return;
            }

            var titulo = $"{Itens.Selecionado.Dto.ToText}\nQuantidade atual: {Itens.Selecionado.Dto.ProdutoEmpresa.Estoque.Quantidade}";
            // Starts at zero and is filled through ref by the dialog. Any result other than OK
            // leaves it unused and the method ends without a server call. For example, entering
            // 12.5 sends AjustarEstoque(id, 12.5).
            var informacao = 0m;

            if (DialogoFactory.MostrarDialogoEntradaDecimal(ref informacao, @"Informe a nova quantidade:", titulo, HorizontalAlignment.Left) != MessageBoxResult.OK)
                return;
            LoaderProcessoService.MostrarLoader(@"Processando...");
            _service.Canal(service => service.AjustarEstoque(Itens.Selecionado.Dto.Id, informacao))
               .ContinueWith(task =>
               {
                   ThreadPrincipal.Executar(() =>
                   {
                       LoaderProcessoService.EsconderLoader();
                       if (task.IsFaulted)
                       {
                           task.Exception.ShowLastException();
                           return;
                       }
                       // After success, the item is searched again by its internal code
                       // (PesquisarCommand with parameter 1) so the list shows the new quantity.
                       // The search text is then cleared.
                       Pesquisa.Contexto.Informacao = Itens.Selecionado.CodigoInterno;
                       Pesquisa.Contexto.PesquisarCommand.Execute(1);
                       Pesquisa.Contexto.Limpar();
                   });
               });
        }

        /// <summary>
        /// Runs on the first navigation after the grade screen opens. It sends the selected item's
        /// stock to AjustarEstoqueGrade, refreshes the item the same way as the normal path, and
        /// detaches itself, so it fires once per grade adjustment.
        /// </summary>
        private void NavigationServiceOnNavigatedGrade(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            _service.Canal(service => service.AjustarEstoqueGrade(Itens.Selecionado.Dto.Id, Itens.Selecionado.Dto.ProdutoEmpresa.Estoque)).ContinueWith(task =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();
                    if (task.IsFaulted)
                    {
                        task.Exception.ShowLastException();
                        return;
                    }
                    Pesquisa.Contexto.Informacao = Itens.Selecionado.CodigoInterno;
                    Pesquisa.Contexto.PesquisarCommand.Execute(1);
                    Pesquisa.Contexto.Limpar();
                });
            });

            NavigationService.Navigated -= NavigationServiceOnNavigatedGrade;
        }

        /// <summary>
        /// Available only to industry companies allowed to view technical sheets, and only for a
        /// selected item of type Acabado.
        /// </summary>
        private bool PodeImprimirFichaTecnica()
        {
            return DadosSistema.IsIndustria &&
                DadosSistema.PermitirVisualizarFichaTecnica &&
                Itens.IsNotNull() &&
                Itens.SelecionadoValido &&
                Itens.Selecionado.Dto.ProdutoServico.Tipo == TipoProdutoServico.Acabado;
        }

        /// <summary>
        /// Loads the production chain synchronously and asks whether to print every sheet in the
        /// chain. A No answer keeps only the first product. For example, a chain of three products
        /// gives three merged sheets on Yes and one sheet on No. Failures are shown through
        /// ShowLastException.
        /// </summary>
        private void ImprimirFichaTecnica()
        {
            try
            {
                var produtosProduzidos = DadosSistema.GetService().Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(
                    service => service.ObterProdutosProduzidos(Itens.Selecionado.Dto.Id));

                var produtosProduzidosUpdate = new List<ProdutoServicoEmpresaDto>();
                // Copies the chain into a list so the same sequence can be used as a whole, or cut
                // down to its first item.
                produtosProduzidosUpdate.AddRange(produtosProduzidos);

                List<ProdutoServicoEmpresaDto> produtos;
                if (DialogoFactory.MostrarDialogoSimNao(@"Imprimir todas as fichas técnicas da cadeia de produção?") != MessageBoxResult.Yes)
                {
                    produtos = new List<ProdutoServicoEmpresaDto>();
                    produtos.Add(produtosProduzidosUpdate.FirstOrDefault());
                }
                else
                {
                    produtos = produtosProduzidosUpdate;
                }

                ImprimirTudo(produtos);
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
        }

        /// <summary>
        /// Folds each product into a single report through ProcessarImpressao and previews it once.
        /// An empty sequence leaves the report null, so no preview opens.
        /// </summary>
        private void ImprimirTudo(IEnumerable<ProdutoServicoEmpresaDto> produtosProduzidos)
        {
            XtraReport relatorio = null;

            foreach (var dto in produtosProduzidos)
            {
                relatorio = ProcessarImpressao(relatorio, dto);
            }

            if (relatorio != null)
            {
                relatorio.ShowPreviewDialog();
            }
        }

        /// <summary>
        /// The first product creates the report, and each later one appends its pages. With three
        /// products, the result is the first report holding the pages of all three.
        /// </summary>
        private XtraReport ProcessarImpressao(XtraReport relatorio, ProdutoServicoEmpresaDto dto)
        {
            if (relatorio.IsNull())
            {
                relatorio = new ProdutoProduzidoFichaTecnica(dto).Processar();
            }
            else
            {
                relatorio.Pages.AddRange(new ProdutoProduzidoFichaTecnica(dto).Processar().Pages);
            }

            return relatorio;
        }

        /// <summary>
        /// The pharmacy-only search hints are inserted in the middle of the sentence through
        /// ToolTipPesquisaFarmacia, which is empty for other companies.
        /// </summary>
        public string ToolTipPesquisa => $"Aqui você pode pesquisar por:\nQualquer palavra da descrição, característica ou da marca, código, barras, campos personalizados,{ToolTipPesquisaFarmacia}\nentre outros...\n\nVocê ainda pode fazer combinações de pesquisa, por exemplo:\nDigite 'qualquer palavra do nome + qualquer palavra da característica' para retornar cadastros que combinem essas palavras\nDigite 'qualquer palavra do nome + qualquer palavra da marca' para retornar cadastros de determinada marca";
        private string ToolTipPesquisaFarmacia => !DadosSistema.IsFarmacia ? string.Empty : "\nqualquer palavra do princípio ativo, laboratório, registro no ministério da saúde, código ABC Farma, código Guia da Farmácia,";

        /// <summary>
        /// Only a change of "Selecionado" re-raises DuplicarVisivel, ItensSelecionados and
        /// ExibirOpcaoMaisNasAcoesItemLista, so bindings to them are refreshed when the selection
        /// changes.
        /// </summary>
        protected override void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.SelecionadoOnPropertyChanged(sender, propertyChangedEventArgs);
            if (!propertyChangedEventArgs.PropertyName.Equals(@"Selecionado"))
                return;

            RaisePropertyChanged(() => DuplicarVisivel);
            RaisePropertyChanged(() => ItensSelecionados);
            RaisePropertyChanged(() => ExibirOpcaoMaisNasAcoesItemLista);
        }

        /// <summary>
        /// These three visibilities also act as the predicates in AplicarRegrasVisibilidade, which
        /// hides the matching grid columns after a layout is loaded.
        /// </summary>
        public Visibility VisualizarPrecoCusto => DadosSistema.VerificarPermissao<ProdutoServico, VisualizarPrecoCusto>() ? Visibility.Visible : Visibility.Collapsed;
        public Visibility VisualizarPrecoVenda => DadosSistema.VerificarPermissao<ProdutoServico, VisualizarPrecoVenda>() ? Visibility.Visible : Visibility.Collapsed;
        public Visibility VisualizarQuantidadeSaldoNaListaDeProdutosServicos => DadosSistema.ConfiguracaoDto.Geral.VisualizarQuantidadeSaldoNaListaDeProdutosServicos.Valor ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// A non-empty "InformacaoPesquisa" is put into the first search option and searched at
        /// once. A non-empty "Titulo" replaces the title. All of this runs before the base handling
        /// of the parameters.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var informacaoPesquisa = navigationParameters[@"InformacaoPesquisa"] as string;
            var titulo = navigationParameters[@"Titulo"] as string;

            if (!string.IsNullOrEmpty(informacaoPesquisa))
            {
                Pesquisa.Opcoes.First().Informacao = informacaoPesquisa.ToStringEmptyWhenNull();
                Pesquisa.Contexto.PesquisarCommand.Execute(1);
            }

            if (!string.IsNullOrEmpty(titulo))
            {
                Titulo = titulo;
            }

            // In listing mode the window is maximized again, matching what AlterarTipoListagem
            // does on entry.
            if (EsconderListagem)
            {
                Resolucao.To<ResolucaoBase>().Maximizar();
            }

            base.OnParametroInformado(sender, navigationParameters);
        }

        /// <summary>
        /// Needs both the PermitirAtualizarPreco permission and one of the Gerencial, Administrador
        /// or AdministradorIndustria functions.
        /// </summary>
        private bool PodeAtualizarPrecos()
        {
            return DadosSistema.VerificarPermissao<ProdutoServico, PermitirAtualizarPreco>() && DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
        }

        /// <summary>
        /// Opens the price-change screen with an empty filter, the module service, and a callback
        /// that does nothing.
        /// </summary>
        private void AtualizarPrecos()
        {
            Navegar(nameof(AlteracaoPrecoFichaAtualizarView), navigationResult => { }, new NavigationParameters
            {
                {
                    nameof(AlteracaoPrecoViewModel), new AlteracaoPrecoViewModel(new FiltroAlteracaoDto(), _service, itens => { })
                }
            });
        }

        public DelegateCommand AtualizarPrecosCommand { get; set; }

        /// <summary>
        /// After confirmation, the current server copy of the selected item is loaded. Its Id and
        /// stock are cleared so saving creates a new record with no stock carried over, and it is
        /// opened in the add view. The window resolution is restored whatever the result.
        /// </summary>
        private async Task Duplicar()
        {
            var result = DialogoFactory.MostrarDialogoSimNao(@"Deseja duplicar o cadastro selecionado?");
            if (result != MessageBoxResult.Yes)
                return;

            try
            {
                var produtoServicoEmpresa = await _service.Canal(iProdutoServicoService => ((IReferenciaAtualizarService<ProdutoServicoEmpresaDto>)iProdutoServicoService).AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));
                produtoServicoEmpresa.LimparId();
                produtoServicoEmpresa.LimparEstoque();
                var novoViewModel = new ProdutoServicoViewModel(produtoServicoEmpresa);
                novoViewModel.ProjectedAsViewModel();

                Navegar(ViewAdicionarFicha, navigationResult =>
                {
                    if (navigationResult.Result == true)
                    {
                        Itens.Estado.AlterarAdicao();
                    }
                    Resolucao.To<ResolucaoBase>().Restaurar();
                }, new NavigationParameters { { nameof(ProdutoServicoViewModel), novoViewModel } });
            }
            catch (Exception e)
            {
                // Any failure, including a failed server reload, is shown as a message, and the
                // method returns without navigating.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
                return;
            }
        }
        /// <summary>
        /// Needs the DuplicarCadastro permission, a valid selection and the right to add.
        /// DuplicarVisivel reuses this same rule.
        /// </summary>
        private bool PodeDuplicar()
        {
            return DadosSistema.VerificarPermissao<ProdutoServico, DuplicarCadastro>() && Itens != null && Itens?.SelecionadoValido == true && PodeAdicionar();
        }
        /// <summary>
        /// Re-raised in SelecionadoOnPropertyChanged, so visibility follows the selection.
        /// </summary>
        public bool DuplicarVisivel => PodeDuplicar();

        /// <summary>
        /// Needs the VisualizarOutrasInformacoes permission, a valid selection, and the
        /// Administrador or AdministradorIndustria function.
        /// </summary>
        private bool PodeObterOutrasInformacoes()
        {
            return DadosSistema.VerificarPermissao<ProdutoServico, VisualizarOutrasInformacoes>() &&
                Itens.IsNotNull() &&
                Itens.SelecionadoValido &&
                DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));
        }

        /// <summary>
        /// Maximizes before opening the report screen and passes a VoltarAction, which puts the
        /// window back to its normal size when the user leaves.
        /// </summary>
        private void Visualizar()
        {
            Resolucao.To<ResolucaoBase>().Maximizar();

            var parametros = new NavigationParameters
            {
                { "ItemModuloCreator", ItemModuloCreator.ProdutoServico},
                { "VoltarAction", new Action(() => Resolucao.To<ResolucaoBase>().Restaurar())},
            };

            Navegar("RelatorioFichaView", navigationResult => { }, parametros);
        }

        /// <summary>
        /// Also turned off whenever PodeSelecionar is true.
        /// </summary>
        private bool PodeVisualizar()
        {
            return DadosSistema.VerificarPermissao<ProdutoServico, VisualizarRelatorio>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                   !PodeSelecionar();
        }

        /// <summary>
        /// Fetches the extra information for the selected DTO and opens its screen with the last
        /// argument false. ExibirEstoques opens the same screen with true.
        /// </summary>
        private void ObterOutrasInformacoes()
        {
            var produtosServicosOutrasInformacoesDto = _service.Canal(service => service.ObterOutrasInformacoes(Itens.Selecionado.Dto));
            Navegar("ProdutosServicosOutrasInformacoesFichaView", navigationResult => { },
                new NavigationParameters
                {
                    {
                        "ProdutosServicosOutrasInformacoesViewModel",
                        new ProdutosServicosOutrasInformacoesViewModel(produtosServicosOutrasInformacoesDto, Itens.Selecionado.Dto, false)
                    }
                });
        }

        /// <summary>
        /// Reloads the selected DTO from the server through AtualizarDtoAsync, so selection and
        /// duplication work on current data instead of the list's copy.
        /// </summary>
        protected override async Task<ProdutoServicoEmpresaDto> ObterDtoItemSelecionado()
        {
            return await _service.Canal(service => ((IReferenciaAtualizarService<ProdutoServicoEmpresaDto>)service).AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));
        }

        /// <summary>
        /// Same rule as the extra information, but not for items whose TipoCadastro is TipoServico.
        /// </summary>
        private bool PodeExibirEstoques()
        {
            return PodeObterOutrasInformacoes() && !(Itens.Selecionado.TipoCadastro is TipoServico);
        }

        private void ExibirEstoques()
        {
            var produtosServicosOutrasInformacoesDto = _service.Canal(service => service.ObterOutrasInformacoes(Itens.Selecionado.Dto));
            Navegar("ProdutosServicosOutrasInformacoesFichaView", navigationResult => { },
                new NavigationParameters
                {
                    {
                        "ProdutosServicosOutrasInformacoesViewModel",
                        new ProdutosServicosOutrasInformacoesViewModel(produtosServicosOutrasInformacoesDto, Itens.Selecionado.Dto, true)
                    }
                });
        }

        /// <summary>
        /// Picks a folder, fetches the e-Pharma price lines and writes them to TabelaPreco.txt in
        /// that folder, replacing an existing file. With no lines, no file is written and a message
        /// says no medicine was found. The loader is hidden in finally on every path.
        /// </summary>
        private async Task GerarPrecos()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            try
            {
                string caminho = SelecionarDiretorio();
                var sistemaConfig = await _service.Canal(x => x.ObterPrecosEPharma());

                var filePath = Path.Combine(caminho, @"TabelaPreco.txt");
                var msg = @"Nenhum medicamento encontrado para gerar o arquivo!";

                if (sistemaConfig.Any())
                {
                    File.WriteAllLines(filePath, sistemaConfig);
                    msg = $"Arquivo '{filePath}' gerado com sucesso!";
                }

                DialogoFactory.MostrarDialogoConfirma(msg);
            }

            catch (Exception e)
            {
                e.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// The folder dialog starts at an e-Pharma folder on the system drive's root, for example
        /// C:\e-Pharma when the system directory is C:\Windows\system32. The selected path is
        /// returned whichever button closed the dialog.
        /// </summary>
        private string SelecionarDiretorio()
        {
            System.Windows.Forms.FolderBrowserDialog path = new System.Windows.Forms.FolderBrowserDialog
            {
                SelectedPath = System.IO.Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), "e-Pharma"),
                Description = "Selecione o diretório onde o arquivo será gerado"
            };

            path.ShowDialog();
            return path.SelectedPath;
        }

        /// <summary>
        /// Needs only a valid selection, with no permission check.
        /// </summary>
        private bool PodeExibirImagem()
        {
            return Itens != null && Itens.SelecionadoValido;
        }

        private void ExibirImagem()
        {
            Navegar("ProdutosServicosImagemFichaView", navigationResult => { },
                 new NavigationParameters
                 {
                     {
                         "ProdutosServicosImagemViewModel",
                         new ProdutosServicosImagemViewModel(Itens.Selecionado.Dto)
                     }
                 });
        }

        /// <summary>
        /// Needs the Administrador or AdministradorIndustria function and a selected item whose
        /// TipoCadastro is Vasilhame.
        /// </summary>
        private bool PodeControlarVasilhame()
        {
            return Itens.IsNotNull() && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) && Itens.SelecionadoValido && Itens.Selecionado.TipoCadastro is Vasilhame;
        }

        private void ControlarVasilhame()
        {
            Navegar("ControleVasilhamesFichaView", navigationResult => { },
                  new NavigationParameters
                  {
                     {
                        "ControleVasilhamesViewModel",
                        new ControleVasilhamesViewModel(Itens.Selecionado.Dto)
                     }
                  });
        }

        /// <summary>
        /// Not offered for services. Otherwise it is offered when the stock is not normal, when the
        /// type is Industrializado or Acabado, or when the product has output conversion factors. A
        /// normal-stock resale item with no factors does not qualify.
        /// </summary>
        private bool PodeVisualizarEstoque()
        {
            return Itens.IsNotNull() &&
                Itens.SelecionadoValido &&
                !(Itens.Selecionado.TipoCadastro is TipoServico) &&
                (!Itens.Selecionado.Dto.ProdutoEmpresa.Estoque.IsNormal ||
                Itens.Selecionado.Dto.ProdutoServico.Tipo == TipoProdutoServico.Industrializado ||
                Itens.Selecionado.Dto.ProdutoServico.Tipo == TipoProdutoServico.Acabado ||
                Itens.Selecionado.Dto.ProdutoServico.FatoresConversaoSaida.Any());
        }

        private void VisualizarEstoque()
        {
            Navegar("ProdutosServicosVisualizarEstoqueFichaView", navigationResult => { },
                  new NavigationParameters
                  {
                     {
                        "ProdutosServicosVisualizarEstoqueViewModel",
                        new ProdutosServicosVisualizarEstoqueViewModel(Itens.Selecionado.Dto)
                     }
                  });
        }

        /// <summary>
        /// Available only to pharmacies whose pharmacy settings enable e-Pharma.
        /// </summary>
        private bool PodeGerarPrecos()
        {
            return DadosSistema.IsFarmacia && DadosSistema.ObterConfiguracaoFarmacia().UtilizarEPharma;
        }

        /// <summary>
        /// Builds the share report from the selected DTO and asks for a phone number. Cancel ends
        /// quietly. OK with an empty number throws, so nothing is sent. On success, the service's
        /// callback shows a confirmation that includes the number.
        /// </summary>
        private async Task CompartilharProdutoWhatsApp()
        {
            var compartilharWhatsAppService = ObterCompartilharWhatsAppService();
            var relatorio = new CompartilharProduto(Itens.Selecionado.Dto);
            var telefone = string.Empty;

            var consulta = DialogoFactory.MostrarDialogoEntradaString(ref telefone, "WhatsApp", "Informe o celular com DDD e número.", informarSemPergunta: true);
            if (consulta == MessageBoxResult.OK)
            {
                if (string.IsNullOrEmpty(telefone))
                {
                    throw new Exception("Não será compartilhado. Telefone não informado.");
                }

                await compartilharWhatsAppService.ExecutarCompartilhamentoWhatsAppProdutoAsync(relatorio.Processar(), telefone,
                    s => { DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}"); });
            }
        }

        /// <summary>
        /// Protected factory for the WhatsApp service, called once per share.
        /// </summary>
        protected CompartilharWhatsAppService ObterCompartilharWhatsAppService()
        {
            return CompartilharWhatsAppService.Criar();
        }

        #region Novos Atributos e métodos para listagem
        /// <summary>
        /// True while the paged summary listing is the active view. It changes how PodeSelecionar,
        /// PodeSelecionarMultiplos, FecharView, CarregarLayoutPadrao and OnParametroInformado
        /// behave.
        /// </summary>
        public bool EsconderListagem
        {
            get => GetProperty(() => EsconderListagem);
            set => SetProperty(() => EsconderListagem, value);
        }

        /// <summary>
        /// Next summary page to fetch. It starts at 1, is reset on entering listing mode or by
        /// ListarTodos, and goes up by one after each page loads.
        /// </summary>
        public short Pagina { get; protected set; } = 1;
        /// <summary>
        /// Summary page size: 100 in normal paging, and int.MaxValue after ListarTodos so a single
        /// request returns everything.
        /// </summary>
        public int RegistrosPorPagina { get; protected set; } = 100;

        /// <summary>
        /// Entering listing mode resets the summary list and paging, turns paging back on, fetches
        /// page 1 and maximizes. Leaving it restores the window and gives focus back after 300 ms.
        /// The flag flips last, so the branch tests the old value.
        /// </summary>
        private void AlterarTipoListagem()
        {
            if (!EsconderListagem)
            {
                _desativarPesquisaScrollChanged = false;
                DataObservable = new Lista<ProdutoServicoResumoDto>();
                Pagina = 1;
                RegistrosPorPagina = 100;
                ExecutarPesquisa();
                Resolucao.To<ResolucaoBase>().Maximizar();
            }
            else
            {
                Resolucao.To<ResolucaoBase>().Restaurar();
                DormirAsync(300, x => RecuperarFoco());
            }

            EsconderListagem = !EsconderListagem;
        }

        /// <summary>
        /// Public, so it can be called from outside to append the next page. For example, with
        /// Pagina 1 and 100 per page it requests records 1 to 100, appends them, and sets Pagina to
        /// 2 for the next call.
        /// </summary>
        public void ExecutarPesquisa()
        {
            if (_desativarPesquisaScrollChanged)
                return;

            var opcoesPesquisa = new PesquisaDto
            {
                Informacao = new PesquisaProdutoServicoResumoDto
                {
                    Pagina = Pagina,
                    RegistrosPorPagina = RegistrosPorPagina
                }
            };

            // Written by the work delegate and read in the completion callback, so the callback
            // must run after the work finishes.
            IEnumerable<ProdutoServicoResumoDto> produtosServicos = null;

            _executarProcessoService.AdicionarProcesso(
                () => { produtosServicos = _service.Canal(service => service.ObterProdutosServicos(opcoesPesquisa)); },
                retorno =>
                {
                    try
                    {
                        // A failed fetch is rethrown into the local catch, which shows its
                        // message. Pagina is not increased, so the next call asks for the same
                        // page again.
                        if (retorno is Exception exception)
                            throw exception;

                        // Rows are appended without raising CollectionChanged. When the checkbox
                        // column is hidden, the list moves to the first row afterwards.
                        DataObservable.AdicionarSemEventoCollectionChanged(produtosServicos);

                        if (CheckBoxVisibility != Visibility.Visible)
                        {
                            DataObservable.PosicionarNoPrimeiro();
                        }

                        Pagina++;
                    }
                    catch (Exception e)
                    {
                        DialogoFactory.MostrarDialogoConfirma(e.Message);
                        return;
                    }
                });
        }

        /// <summary>
        /// Clears the listing and asks for page 1 with int.MaxValue rows, which is every record.
        /// Paging is turned off only after the call, because ExecutarPesquisa checks the flag at
        /// its start. ListarTodos then stays disabled until listing mode is entered again.
        /// </summary>
        private void ListarTodos()
        {
            DataObservable = new Lista<ProdutoServicoResumoDto>();
            Pagina = 1;
            RegistrosPorPagina = int.MaxValue;
            ExecutarPesquisa();
            _desativarPesquisaScrollChanged = true;
        }

        private bool PodeListarTodos()
        {
            return !_desativarPesquisaScrollChanged;
        }

        private void Imprimir(object obj)
        {
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(this, obj as FrameworkElement);
        }

        /// <summary>
        /// When the file dialog is cancelled the name is empty, so only the column visibility rules
        /// are applied to the current layout.
        /// </summary>
        private void CarregarLayout(object obj)
        {
            var nomeArquivo = SelecionarArquivo();
            CarregarLayout(nomeArquivo, obj);
        }

        /// <summary>
        /// Restores the grid from the XML file and then applies the visibility rules again. Price
        /// and balance columns the user may not see are hidden even if the saved layout showed
        /// them. Errors, such as a missing file, are shown as a message.
        /// </summary>
        private void CarregarLayout(string nomeArquivo, object obj)
        {
            try
            {
                FrameworkElement view = obj as FrameworkElement;
                var gridControl = ObterGrid(view);
                if (string.IsNullOrEmpty(nomeArquivo))
                {
                    AplicarRegrasVisibilidade(gridControl);
                    return;
                }

                FileStream fs = new FileStream(nomeArquivo, FileMode.Open);

                gridControl.RestoreLayoutFromStream(fs);
                fs.Close();
                view.UpdateLayout();
                gridControl.UpdateLayout();
                gridControl.View.UpdateLayout();
                AplicarRegrasVisibilidade(gridControl);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        /// <summary>
        /// Maps grid column field names to permission checks. Cost columns follow
        /// VisualizarPrecoCusto, sale price columns follow VisualizarPrecoVenda, and balance and
        /// weight columns follow the configuration flag.
        /// </summary>
        private void AplicarRegrasVisibilidade(GridControl gridControl)
        {
            AplicarRegrasVisibilidade(gridControl, new Dictionary<string, Func<bool>>
            {
                { "PrecoCusto", () => VisualizarPrecoCusto == Visibility.Visible},
                { "PrecoCustoTotal", () => VisualizarPrecoCusto == Visibility.Visible},
                { "CustoMedio", () => VisualizarPrecoCusto == Visibility.Visible},
                { "PrecoVenda", () => VisualizarPrecoVenda == Visibility.Visible},
                { "PrecoVendaTotal", () => VisualizarPrecoVenda == Visibility.Visible},
                { "PesoLiquidoTotalQuantidadeSaldo", () => VisualizarQuantidadeSaldoNaListaDeProdutosServicos == Visibility.Visible},
                { "QuantidadeSaldo", () => VisualizarQuantidadeSaldoNaListaDeProdutosServicos == Visibility.Visible},
                { "PesoBrutoTotalQuantidadeSaldo", () => VisualizarQuantidadeSaldoNaListaDeProdutosServicos == Visibility.Visible },
            });
        }

        /// <summary>
        /// Columns not present in the grid are skipped. A hidden column stays hidden and only its
        /// column-chooser entry follows the rule. A visible column takes the rule's value for both.
        /// For example, a visible PrecoCusto without permission becomes hidden and leaves the
        /// chooser.
        /// </summary>
        private void AplicarRegrasVisibilidade(GridControl grid, Dictionary<string, Func<bool>> regras)
        {
            foreach (var regra in regras)
            {
                var coluna = grid.Columns[regra.Key];

                if (coluna == null)
                    continue;

                if (!coluna.Visible)
                {
                    coluna.ShowInColumnChooser = regra.Value();
                    continue;
                }

                coluna.Visible = regra.Value();
                coluna.ShowInColumnChooser = regra.Value();
            }
        }

        /// <summary>
        /// The file name is empty when the dialog is cancelled, which callers treat as no file.
        /// </summary>
        private string SelecionarArquivo()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                InitialDirectory = ObterPastaLayout(),
                Multiselect = false,
                Filter = "XML | *.xml"
            };
            openFileDialog.ShowDialog();
            return openFileDialog.FileName;
        }

        /// <summary>
        /// The folder sits under the current working directory, not the executable's folder, and is
        /// created on first use.
        /// </summary>
        public string ObterPastaLayout()
        {
            var pasta = Path.Combine(Directory.GetCurrentDirectory(), @"LayoutsProdutoServico");
            if (!Directory.Exists(pasta))
            {
                Directory.CreateDirectory(pasta);
            }
            return pasta;
        }

        /// <summary>
        /// After confirmation, the current layout is saved as ListagemProdutosServicos.xml in the
        /// layout folder, replacing any earlier default.
        /// </summary>
        private void DefinirLayoutPadrao(object obj)
        {
            var result = DialogoFactory.MostrarDialogoSimNao(@"Definir layout atual como padrão?");
            if (result != MessageBoxResult.Yes) return;
            SalvarArquivo(ObterNomeArquivoLayoutPadrao(), obj);
        }

        private string ObterNomeArquivoLayoutPadrao()
        {
            return Path.Combine(ObterPastaLayout(), NomeArquivoLayoutPadrao);
        }

        public string NomeArquivoLayoutPadrao => @"ListagemProdutosServicos.xml";

        /// <summary>
        /// Maximizes in listing mode on every call, but loads the default layout only once. A
        /// missing default file only applies the visibility rules. The grid's checkbox selector
        /// column then follows CheckBoxVisibility.
        /// </summary>
        private void CarregarLayoutPadrao(object obj)
        {
            if (EsconderListagem)
            {
                Resolucao.To<ResolucaoBase>().Maximizar();
            }

            if (_carregouLayout)
            {
                return;
            }

            CarregarLayout(ObterArquivoLayoutPadrao(), obj);
            _carregouLayout = true;

            var gridControl = ObterGrid(obj as FrameworkElement);
            if (gridControl.IsNull())
                return;

            var tableView = gridControl.View as TableView;

            if (tableView.IsNull())
                return;

            tableView.ShowCheckBoxSelectorColumn = CheckBoxVisibility == Visibility.Visible;
        }

        /// <summary>
        /// Returns an empty string when no default file exists, so CarregarLayout applies only the
        /// visibility rules.
        /// </summary>
        private string ObterArquivoLayoutPadrao()
        {
            var nomeArquivoLayoutPadrao = ObterNomeArquivoLayoutPadrao();
            if (!File.Exists(nomeArquivoLayoutPadrao))
            {
                return string.Empty;
            }

            return nomeArquivoLayoutPadrao;
        }

        /// <summary>
        /// Cancelling the save dialog leaves the name empty, and SalvarArquivo returns without
        /// writing anything.
        /// </summary>
        private void SalvarLayout(object obj)
        {
            try
            {
                SaveFileDialog openFileDialog = new SaveFileDialog
                {
                    InitialDirectory = ObterPastaLayout(),
                    Filter = "XML | *.xml"
                };
                openFileDialog.ShowDialog();
                SalvarArquivo(openFileDialog.FileName, obj);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        /// <summary>
        /// Blank names are ignored. Otherwise the grid layout is written with FileMode.Create,
        /// which replaces an existing file.
        /// </summary>
        private void SalvarArquivo(string nomeArquivo, object obj)
        {
            if (string.IsNullOrWhiteSpace(nomeArquivo))
            {
                return;
            }

            var gridControl = ObterGrid(obj as FrameworkElement);
            FileStream fs = new FileStream(nomeArquivo, FileMode.Create);
            gridControl.SaveLayoutToStream(fs);
            fs.Close();
        }

        /// <summary>
        /// Walks the view's element tree looking for the GridControl tagged with TagProperty
        /// ("GridControl"). CarregarLayoutPadrao and RetornarItensSelecionados check the result for
        /// null.
        /// </summary>
        private GridControl ObterGrid(FrameworkElement view)
        {
            var visitorFindGridControl = new FrameworkElementVisitor<GridControl>(TagProperty);
            view.Visit(visitorFindGridControl);
            var gridControl = visitorFindGridControl.Property;
            return gridControl;
        }

        #region Listagem
        /// <summary>
        /// Loads the full DTO of the listing row into Itens, then queues the navigation to the
        /// update view on the current synchronization context, so it runs on the UI thread. A true
        /// result marks Itens as being in the edit state.
        /// </summary>
        private Task EditarPelaListagem()
        {
            CarregarItemSelecionadoListagem();
            return Task.Factory.StartNew(() =>
            {
                Navegar(ViewAtualizarFicha, navigationResult =>
                {
                    if (navigationResult.Result == true)
                    {
                        Itens.Estado.AlterarEdicao();
                    }
                    Resolucao.To<ResolucaoBase>().Restaurar();
                }, new NavigationParameters { { nameof(ProdutoServicoViewModel), Itens.Selecionado } });
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Throws when no row is selected. Otherwise it fetches the row's DTO with its lists
        /// filled, waiting on Result, and replaces Itens with that single DTO. False means the
        /// error was already shown and the caller should stop.
        /// </summary>
        private bool CarregarItemSelecionadoListagem()
        {
            try
            {
                if (!DataObservable.PossuiItemSelecionado)
                    throw new Exception("Selecione um item");
                var dto = DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaListasPreenchidasPorId(DataObservable.ItemSelecionado.IdProdutoServicoEmpresa));
                var list = new List<ProdutoServicoEmpresaDto>() { dto.Result };
                Itens.Limpar();
                Itens.Adicionar(list);
                return true;
            }
            catch (Exception e)
            {
                e.ShowLastException();
                return false;
            }
        }

        /// <summary>
        /// Needs the Atualizar permission and a selected listing row. The price-change and
        /// edit-request event handlers use it too.
        /// </summary>
        public bool PodeEditarPelaListagem()
        {
            return DadosSistema.VerificarPermissao<ProdutoServico, Atualizar>() &&
                DataObservable != null && (DataObservable?.PossuiItemSelecionado ?? false);
        }

        /// <summary>
        /// Duplicates only after the listing row has been loaded into Itens.
        /// </summary>
        private async Task DuplicarPelaListagem()
        {
            if (CarregarItemSelecionadoListagem())
            {
                await Duplicar();
            }
        }
        /// <summary>
        /// Same rule as PodeDuplicar, but it checks the listing's selection instead of Itens.
        /// </summary>
        private bool PodeDuplicarPelaListagem()
        {
            return DadosSistema.VerificarPermissao<ProdutoServico, DuplicarCadastro>() && DataObservable != null && DataObservable.PossuiItemSelecionado && PodeAdicionar();
        }

        /// <summary>
        /// The shared listing pattern: load the row into Itens, run the Itens-based action, then
        /// restore the window size that listing mode had maximized.
        /// </summary>
        private void ObterOutrasInformacoesPelaListagem()
        {
            if (!CarregarItemSelecionadoListagem())
                return;

            ObterOutrasInformacoes();
            Resolucao.To<ResolucaoBase>().Restaurar();
        }

        private bool PodeObterOutrasInformacoesPelaListagem()
        {
            return DadosSistema.VerificarPermissao<ProdutoServico, VisualizarOutrasInformacoes>() &&
                DataObservable.IsNotNull() &&
                DataObservable.PossuiItemSelecionado &&
                DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));
        }

        /// <summary>
        /// Summary rows carry the type as text, so services are excluded by comparing with
        /// "Serviço". A row with no type is allowed.
        /// </summary>
        private bool PodeExibirEstoquesPelaListagem()
        {
            return PodeObterOutrasInformacoesPelaListagem() && DataObservable.ItemSelecionado?.Tipo?.Equals(@"Serviço") != true;
        }

        private void ExibirEstoquesPelaListagem()
        {
            if (!CarregarItemSelecionadoListagem())
                return;
            ExibirEstoques();
            Resolucao.To<ResolucaoBase>().Restaurar();
        }

        private void ExibirImagemPelaListagem()
        {
            if (!CarregarItemSelecionadoListagem())
                return;
            ExibirImagem();
            Resolucao.To<ResolucaoBase>().Restaurar();
        }

        private bool PodeExibirImagemPelaListagem => DataObservable != null && DataObservable.PossuiItemSelecionado;

        private void GerarEtiquetaPelaListagem()
        {
            if (!CarregarItemSelecionadoListagem())
                return;
            GerarEtiqueta();
            Resolucao.To<ResolucaoBase>().Restaurar();
        }

        private bool PodeGerarEtiquetaPelaListagem()
        {
            return DadosSistema.PodeGerarEtiqueta;
        }

        /// <summary>
        /// Returns a completed task when the row cannot be loaded, so the command finishes without
        /// sharing.
        /// </summary>
        private Task CompartilharProdutoWhatsAppPelaListagem()
        {
            if (!CarregarItemSelecionadoListagem())
                return Task.CompletedTask;
            return CompartilharProdutoWhatsApp();
        }

        /// <summary>
        /// Summary rows shown in listing mode. AlterarTipoListagem and ListarTodos replace the
        /// instance, and ExecutarPesquisa appends to it.
        /// </summary>
        public Lista<ProdutoServicoResumoDto> DataObservable
        {
            get => GetProperty(() => DataObservable);
            set => SetProperty(() => DataObservable, value);
        }

        /// <summary>
        /// Single selection works only in the navigation state with a valid item and outside
        /// listing mode. Listing mode uses SelecionarMultiplos instead.
        /// </summary>
        protected override bool PodeSelecionar()
        {
            return Estado?.VerificarEstado() is StateView<Navegacao> && Itens.SelecionadoValido && !EsconderListagem;
        }

        // Deve inserir apenas 1 dto
        protected override async Task Selecionar()
        {
            try
            {
                // Uses the server-refreshed DTO. Unless _naoValidarAtivo is set, the item is
                // checked with ValidarAtivo. If ValidarItemSelecionado rejects it, the view stays
                // open, and errors are shown as a message.
                var dto = await ObterDtoItemSelecionado();

                if (!_naoValidarAtivo)
                    ValidarAtivo(dto);

                if (!ValidarItemSelecionado(dto))
                    return;

                ProcessarParametroRetornadoCustom(dto);
                FecharView();
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
                return;
            }
        }

        /// <summary>
        /// Multiple selection is offered only in the navigation state, with a listing row selected,
        /// while listing mode is active.
        /// </summary>
        private bool PodeSelecionarMultiplos(object arg)
        {
            if (Estado?.VerificarEstado() is StateView<Navegacao>)
            {
                if (DataObservable?.PossuiItemSelecionado ?? false)
                {
                    return EsconderListagem;
                }
            }

            return false;
        }

        // Link referência: https://forums.devexpress.com/search.aspx#q=DAGML
        protected async void SelecionarMultiplos(object obj)
        {
            // The focused row is loaded first. Then each row the grid has selected is fetched in
            // full, one synchronous call per row. For example, three checked rows fill Itens with
            // three DTOs, all marked selected, and the first is returned. With none, the loaded
            // row is returned.
            try
            {
                if (!CarregarItemSelecionadoListagem())
                    return;
                var itens = RetornarItensSelecionados(obj);
                List<ProdutoServicoEmpresaDto> dtos = new List<ProdutoServicoEmpresaDto>();

                foreach (var item in itens)
                {
                    var dto = DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(
                        service => service.ObterProdutoServicoEmpresaListasPreenchidasPorId(item.IdProdutoServicoEmpresa));

                    dtos.Add(dto.Result);
                }

                if (dtos.Any())
                {
                    Itens.Limpar();
                    Itens.Adicionar(dtos);

                    foreach (var item in Itens.Data)
                    {
                        item.Selecionado = true;
                    }

                    ProcessarParametroRetornadoCustom(dtos.FirstOrDefault());
                }
                else
                {
                    var dto = await ObterDtoItemSelecionado();
                    ProcessarParametroRetornadoCustom(dto);
                }

                FecharView();
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
                return;
            }
        }

        /// <summary>
        /// Returns an empty sequence when no grid is found. Otherwise it keeps only the selected
        /// items that are summary rows, evaluated lazily when the sequence is enumerated.
        /// </summary>
        public IEnumerable<ProdutoServicoResumoDto> RetornarItensSelecionados(object obj)
        {
            var grid = ObterGrid(obj as FrameworkElement);

            if (grid.IsNull())
            {
                return Enumerable.Empty<ProdutoServicoResumoDto>();
            }

            var items = grid.SelectedItems.OfType<ProdutoServicoResumoDto>();
            return items;
        }

        /// <summary>
        /// Same MEI and permission rule as PodeAjustarEstoque. The stock type and service checks
        /// wait until the row has been loaded in AjustarEstoquePelaListagem.
        /// </summary>
        private bool PodeAjustarEstoquePelaListagem()
        {
            return DadosSistema.IsMEI &&
                DadosSistema.VerificarPermissao<ProdutoServico, PermitirAjustarEstoque>() &&
                DataObservable.IsNotNull() &&
                DataObservable.PossuiItemSelecionado;
        }

        /// <summary>
        /// When the loaded item has an unsupported stock type or is a service, nothing happens and
        /// no message is shown.
        /// </summary>
        private void AjustarEstoquePelaListagem()
        {
            if (CarregarItemSelecionadoListagem() && (Itens.Selecionado.Dto.ProdutoEmpresa.Estoque.IsNormal || Itens.Selecionado.Dto.ProdutoEmpresa.Estoque.Is<EstoqueGradeDto>()))
            {
                if (Itens.Selecionado.Dto.ProdutoServico.Tipo != TipoProdutoServico.Servico)
                {
                    AjustarEstoque();
                }
            }
        }

        private bool PodeControlarVasilhamePelaListagem()
        {
            return DataObservable.IsNotNull() && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria))
                && DataObservable.PossuiItemSelecionado;
        }

        /// <summary>
        /// When the loaded item is not a Vasilhame, a message is shown and the method stops.
        /// Otherwise the containers screen opens and the window size is restored.
        /// </summary>
        private void ControlarVasilhamePelaListagem()
        {
            if (CarregarItemSelecionadoListagem() && !(Itens.Selecionado.TipoCadastro is Vasilhame))
            {
                DialogoFactory.MostrarDialogoConfirma(@"O item posicionado não é do tipo 'Vasilhame'");
                return;
            }

            ControlarVasilhame();
            Resolucao.To<ResolucaoBase>().Restaurar();
        }

        /// <summary>
        /// With no link argument, the selected product's own link is opened if it has one. A
        /// non-empty argument is opened directly. Both go through Process.Start.
        /// </summary>
        private void AbrirLink(string link)
        {
            if (link.IsNullOrEmpty() && !Itens?.Selecionado?.Dto?.ProdutoServico?.Link.IsNullOrEmpty() == true)
                Process.Start(Itens.Selecionado.Dto.ProdutoServico.Link);

            if (!link.IsNullOrEmpty())
                Process.Start(link);
        }

        /// <summary>
        /// The price-change handler needs edit and price-update permissions. It reloads the full
        /// DTO, copies the new sale price from the summary row, saves through AtualizarAsync, and
        /// shows a failed save through ShowLastException. The edit-request handler just runs
        /// EditarPelaListagem when allowed.
        /// </summary>
        private void AssinarEventos()
        {
            _disposableAlterouPrecoVenda = DadosSistema.GetEventPublisher().GetEvent<AlterouPrecoVendaEvent>(
                async @event =>
                {
                    if (!PodeEditarPelaListagem() || !DadosSistema.VerificarPermissao<ProdutoServico, PermitirAtualizarPreco>())
                    {
                        DialogoFactory.MostrarDialogoConfirma(@"Acesso negado, a alteração não será aplicada!");
                        return;
                    }

                    ProdutoServicoEmpresaDto produtoServicoEmpresa;
                    produtoServicoEmpresa = await DadosSistema.GetService()
                        .Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(
                            s => s.ObterProdutoServicoEmpresaListasPreenchidasPorId(@event.ProdutoServicoResumo
                                .IdProdutoServicoEmpresa));
                    // Only the sale price is taken from the event. Every other field comes from
                    // the server copy loaded just above.
                    produtoServicoEmpresa.Preco.Venda.Valor = @event.ProdutoServicoResumo.PrecoVenda;
                    await DadosSistema.GetService()
                        .Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(s =>
                            s.AtualizarAsync(produtoServicoEmpresa))
                        .ContinueWith(task =>
                        {
                            if (task.IsFaulted)
                            {
                                task.Exception.ShowLastException();
                            }
                        });
                });

            _disposableSolicitouEdicaoItem = DadosSistema.GetEventPublisher().GetEvent<SolicitouEdicaoItemEvent>(
                async @event =>
                {
                    if (PodeEditarPelaListagem())
                    {
                        await EditarPelaListagem();
                    }
                });
        }

        /// <summary>
        /// After the base close, listing mode also puts back the window size it had maximized.
        /// </summary>
        public override void FecharView()
        {
            base.FecharView();

            if (EsconderListagem)
            {
                Resolucao.To<ResolucaoBase>().Restaurar();
            }
        }

        /// <summary>
        /// Always visible, but still raised on selection changes so bindings re-read it.
        /// </summary>
        public Visibility ExibirOpcaoMaisNasAcoesItemLista => Visibility.Visible;
        #endregion

        #endregion

        #region Commands

        public ICommand DuplicarCommand { get; set; }
        public ICommand OutrasInformacoesCommand { get; set; }
        public ICommand ExibirEstoquesCommand { get; set; }
        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand GerarPrecosEPharmaCommand { get; set; }
        public ICommand ImprimirFichaTecnicaCommand { get; set; }
        public ICommand AjustarEstoqueCommand { get; set; }
        public ICommand GerenciarIcmsStRetidoCommand { get; set; }
        public ICommand ConsultarProdutoCommand { get; set; }
        public ICommand ExibirImagemCommand { get; set; }
        public ICommand ControlarVasilhameCommand { get; set; }
        public ICommand VisualizarEstoqueCommand { get; set; }
        public ICommand GerarEtiquetaCommand { get; set; }
        public ICommand CompartilharProdutoWhatsAppCommand { get; set; }
        public ICommand AlterarTipoListagemCommand { get; set; }
        public ICommand ListarTodosCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand CarregarLayoutCommand { get; set; }
        public ICommand CarregarLayoutPadraoCommand { get; set; }
        public ICommand SalvarLayoutCommand { get; set; }
        public ICommand DefinirLayoutPadraoCommand { get; set; }
        public ICommand EditarPelaListagemCommand { get; set; }
        public ICommand DuplicarPelaListagemCommand { get; set; }
        public ICommand OutrasInformacoesPelaListagemCommand { get; set; }
        public ICommand ExibirEstoquesPelaListagemCommand { get; set; }
        public ICommand ExibirImagemPelaListagemCommand { get; set; }
        public ICommand GerarEtiquetaPelaListagemCommand { get; set; }
        public ICommand CompartilharProdutoWhatsAppPelaListagemCommand { get; set; }
        public ICommand SelecionarMultiplosCommand { get; set; }
        public ICommand AjustarEstoquePelaListagemCommand { get; set; }
        public ICommand ControlarVasilhamePelaListagemCommand { get; set; }
        public ICommand AbrirLinkCommand { get; set; }

        #endregion

        #region IViewModelImprimir
        /// <summary>
        /// Title, subtitle and landscape orientation (Retrato false) for the grid report printed
        /// through IImpressaoRelatorioService.
        /// </summary>
        public string TituloRelatorio => @"Produtos e serviços";
        public string SubTituloRelatorio => @"Relatório de produtos e serviços";
        public bool Retrato => false;

        #endregion
        #region IGridControlPesquisa
        /// <summary>
        /// The tag ObterGrid looks for to find the grid in a view.
        /// </summary>
        public string TagProperty => @"GridControl";
        #endregion

        /// <summary>
        /// Releases both subscriptions and nulls them, so a later logoff or a second Dispose finds
        /// nothing to release, before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            _disposableAlterouPrecoVenda?.Dispose();
            _disposableAlterouPrecoVenda = null;

            _disposableSolicitouEdicaoItem?.Dispose();
            _disposableSolicitouEdicaoItem = null;
            base.Dispose();
        }
    }
}
