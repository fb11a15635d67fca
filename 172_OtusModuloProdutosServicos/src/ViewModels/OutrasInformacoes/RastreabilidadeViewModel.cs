/*
 * Traceability tab for a product. It lists the product's stock references, filters them by typed
 * text, and asks the production order service for the order data of the selected reference.
 * ProjectedAsViewModel must run before the commands are used, because it creates Lista and the
 * subscription that clears the loaded production order whenever the selection changes. The search
 * runs asynchronously behind a loader and writes its result back on the main thread, and the
 * report is built from this view model itself.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes.Reports;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class RastreabilidadeViewModel : ViewModelBase<ProdutoServicoEmpresaDto>, IViewModelInformacaoAba, IViewModelItemImprimirRelatorio
    {
        private readonly MelriRa.Infrastructure.Crosscutting.Interfaces.IWService _service;
        /// <summary>
        /// Subscription to selection changes in Lista, created in ProjectedAsViewModel and released
        /// in Dispose.
        /// </summary>
        private IDisposable _disposable;

        public RastreabilidadeViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, Action<string> visualizarMovimentacoes)
            : base(produtoServicoEmpresaDto)
        {
            _service = service;

            PesquisarItemCommand = new DelegateCommand(PesquisarItem);
            PesquisarCommand = new AsyncCommand(PesquisarOrdemProducao, PodePesquisarOrdemProducao);

            // The lambda reads Lista.ItemSelecionado when the command runs, so the callback gets
            // the Id of the reference selected at that moment, not at construction.
            VisualizarMovimentacoesCommand = new DelegateCommand(() => visualizarMovimentacoes.Invoke(Lista.ItemSelecionado.Id));
        }

        private void PesquisarItem()
        {
            Lista.Limpar();

            // Case-insensitive substring match on Descricao, done by lowercasing both sides; for
            // example, typing "LOTE" keeps an item described "Lote 12".
            var itens = ItensLista.Where(x => x.Descricao.ToLower().Contains(InformacaoPesquisa.ToStringEmptyWhenNull().ToLower())).ToListEmptyWhenNull();
            Lista.Adicionar(itens);

            Lista.PosicionarNoPrimeiro();

            // Toggling instead of setting true makes the property change on every search, so the
            // view can react each time even if focus was already requested.
            FocoLista = !FocoLista;
        }

        private async Task PesquisarOrdemProducao()
        {
            // The loader is hidden in the continuation whether the call faulted or not.
            LoaderProcessoService.MostrarLoader("Processando...");
            await _service.Canal<IOrdemProducaoModuleService, Task<RastreabilidadeOrdemProducaoDto>>(x => x.ObterOrdemProducaoPorEstoqueReferenciaAsync(Lista.ItemSelecionado.Id, Model.ProdutoServico.Id)).
                ContinueWith(task =>
                    {
                        LoaderProcessoService.EsconderLoader();
                        // On failure the exception is shown and the previously loaded result is
                        // left as it was.
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        // The continuation is not tied to the UI thread, so the bound property is
                        // assigned through ThreadPrincipal.
                        ThreadPrincipal.Executar(() => RastreabilidadeOrdemProducaoDto = task.Result);
                    });
        }
        /// <summary>
        /// Enables the search only once Lista exists and has a selected item, so the command cannot
        /// run before ProjectedAsViewModel or with nothing selected.
        /// </summary>
        private bool PodePesquisarOrdemProducao()
        {
            return Lista.IsNotNull() && Lista.PossuiItemSelecionado;
        }

        public RastreabilidadeOrdemProducaoDto RastreabilidadeOrdemProducaoDto
        {
            get { return GetProperty(() => RastreabilidadeOrdemProducaoDto); }
            set { SetProperty(() => RastreabilidadeOrdemProducaoDto, value); }
        }

        public bool FocoLista
        {
            get { return GetProperty(() => FocoLista); }
            set { SetProperty(() => FocoLista, value); }
        }

        public Lista<EstoqueReferencia> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        public System.Collections.Generic.IEnumerable<EstoqueReferencia> ItensLista { get; protected set; }

        public override void ProjectedAsViewModel()
        {
            // ItensLista keeps the full set of references, and PesquisarItem always filters from
            // it, so a narrow search never loses items for later searches.
            ItensLista = EstoqueReferenciaLista.Criar(Model.ProdutoEmpresa.Estoque).ToListEmptyWhenNull();

            Lista = new Lista<EstoqueReferencia>();
            Lista.Adicionar(ItensLista);
            Lista.PosicionarNoPrimeiro();

            // A new selection makes the loaded production order stale, so it is cleared until the
            // user searches again.
            _disposable = Lista.WhenAlterouItemSelecionado.Subscribe(x => RastreabilidadeOrdemProducaoDto = null);
        }

        public string Titulo
        {
            get { return "RASTREABILIDADE"; }
        }

        public string SubTitulo
        {
            get { return "Ordem de produção"; }
        }

        public string TituloRelatorio { get { return Titulo; } }

        public string SubTituloRelatorio
        {
            get { return Model.ToText; }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // The builder receives this view model rather than only the Model.
            XtraReport relatorio = await Task.Factory.StartNew(() =>
                                                                     Rastreabilidade.Criar().
                                                                     ComDto(this).
                                                                     Build());

            return relatorio;
        }

        public bool Retrato { get { return true; } }
        public ICommand PesquisarItemCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }
        public ICommand VisualizarMovimentacoesCommand { get; set; }

        /// <summary>
        /// Disposes Lista and the selection subscription before the base. Both exist only after
        /// ProjectedAsViewModel has run.
        /// </summary>
        public override void Dispose()
        {
            Lista.Dispose();
            _disposable.Dispose();
            base.Dispose();
        }
    }
}
