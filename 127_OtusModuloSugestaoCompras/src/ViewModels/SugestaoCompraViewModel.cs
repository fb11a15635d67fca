/*
 * Runs a purchase-suggestion screen. The user sets a date range, stock and frequency figures, and
 * optional product, brand, subgroup and location filters; the search command then asks the remote
 * entry-movement service for suggestion rows and wraps each row in an item view model. The
 * resulting list feeds three actions: a print preview, and navigation to the purchase-order import
 * screen or the purchase-quotation import screen. All three take the grid selection recorded by a
 * command, or every row when nothing was recorded. ProjectedAsViewModel fills the filter
 * properties with null-object instances and builds the display-option list that the search reads,
 * so it has to run before a search.
 */
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.SugestaoCompras.Reports;
using Prism.Regions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    /// <summary>
    /// Screen state is kept in observable properties through GetProperty/SetProperty, so each
    /// setter below notifies bindings.
    /// </summary>
    public class SugestaoCompraViewModel : ViewModelDtoBase<SugestaoCompraDto>
    {
        /// <summary>
        /// Remote service gateway taken from DadosSistema at construction; only GerarSugestao calls
        /// through it.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Last grid selection handed over by ItensSelecionadosCommand; until that command fires it
        /// stays null and every action works on all rows.
        /// </summary>
        private ICollection _itensSelecionados;
        private readonly NavigationBase _navigation;

        /// <summary>
        /// Starts SugestoesCompra as an empty list so the CanExecute checks have something to query
        /// before ProjectedAsViewModel or the first search runs.
        /// </summary>
        public SugestaoCompraViewModel(NavigationBase navigation)
        {
            _service = DadosSistema.GetService();
            _navigation = navigation;

            SugestoesCompra = new Lista<SugestaoCompraItemViewModel>();

            RemoverProdutoCommand = new DelegateCommand(RemoverProduto);
            RemoverGrupoCommand = new DelegateCommand(RemoverGrupo);
            RemoverSubGrupoCommand = new DelegateCommand(RemoverSubGrupo);
            RemoverMarcaCommand = new DelegateCommand(RemoverMarca);
            RemoverLocalizacaoCommand = new DelegateCommand(RemoverLocalizacao);
            PesquisarCommand = new DelegateCommand(GerarSugestao);
            // Printing is gated by PodeImprimir, while the order and quotation commands share the
            // PodeGerarPedido check.
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            GerarPedidoCompraCommand = new DelegateCommand(GerarPedidoCompra, PodeGerarPedido);
            GerarCotacaoCompraCommand = new DelegateCommand(GerarCotacaoCompra, PodeGerarPedido);
            ItensSelecionadosCommand = new DelegateCommand<object>(ObterItensSelecionados);
        }

        /// <summary>
        /// True only when a list exists and the last search left at least one row in it.
        /// </summary>
        private bool PodeImprimir()
        {
            return SugestoesCompra.IsNotNull() && SugestoesCompra.Itens.Any();
        }

        /// <summary>
        /// Both dates are sent to the service unchanged; ProjectedAsViewModel sets each to the
        /// current date and time.
        /// </summary>
        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        /// <summary>
        /// EstoqueSeguranca, FrequenciaCompra and DiasFrete are forwarded to the service as given
        /// and start at 0 after ProjectedAsViewModel.
        /// </summary>
        public int EstoqueSeguranca
        {
            get { return GetProperty(() => EstoqueSeguranca); }
            set { SetProperty(() => EstoqueSeguranca, value); }
        }

        public int FrequenciaCompra
        {
            get { return GetProperty(() => FrequenciaCompra); }
            set { SetProperty(() => FrequenciaCompra, value); }
        }
        public int DiasFrete
        {
            get { return GetProperty(() => DiasFrete); }
            set { SetProperty(() => DiasFrete, value); }
        }

        /// <summary>
        /// Display options for the search; the entry chosen in the view,
        /// MostrarProdutos.ItemSelecionado, is passed to the service as its last argument.
        /// </summary>
        public Lista<CodigoDescricaoDto> MostrarProdutos
        {
            get { return GetProperty(() => MostrarProdutos); }
            set { SetProperty(() => MostrarProdutos, value); }
        }

        public Lista<SugestaoCompraItemViewModel> SugestoesCompra
        {
            get { return GetProperty(() => SugestoesCompra); }
            set { SetProperty(() => SugestoesCompra, value); }
        }

        /// <summary>
        /// Returns empty text for both a real null and the null-object product; the Produto setter
        /// raises a change for this property so a bound label follows the selection.
        /// </summary>
        public string DescricaoProduto => Produto.Is<ProdutoServicoEmpresaDtoNull>() || Produto.IsNull() ? string.Empty : Produto.ToText;

        public ProdutoServicoEmpresaDto Produto
        {
            get { return GetProperty(() => Produto); }
            set { SetProperty(() => Produto, value, () => RaisePropertyChanged(() => DescricaoProduto)); }
        }

        public string DescricaoMarca => Marca.Is<MarcaDtoNull>() || Marca.IsNull() ? string.Empty : Marca.Descricao;

        public MarcaDto Marca
        {
            get { return GetProperty(() => Marca); }
            set { SetProperty(() => Marca, value, () => RaisePropertyChanged(() => DescricaoMarca)); }
        }

        public string DescricaoGrupo => Grupo.Is<GrupoDtoNull>() || Grupo.IsNull() ? string.Empty : Grupo.Descricao;

        public GrupoDto Grupo
        {
            get { return GetProperty(() => Grupo); }
            set { SetProperty(() => Grupo, value, () => RaisePropertyChanged(() => DescricaoGrupo)); }
        }

        public string DescricaoSubGrupo => SubGrupo.Is<SubGrupoDtoNull>() || SubGrupo.IsNull() ? string.Empty : SubGrupo.Descricao;

        public SubGrupoDto SubGrupo
        {
            get { return GetProperty(() => SubGrupo); }
            set { SetProperty(() => SubGrupo, value, () => RaisePropertyChanged(() => DescricaoSubGrupo)); }
        }
        public string DescricaoLocalizacao => Localizacao.Is<LocalizacaoDtoNull>() || Localizacao.IsNull() ? string.Empty : Localizacao.Descricao;

        public LocalizacaoDto Localizacao
        {
            get { return GetProperty(() => Localizacao); }
            set { SetProperty(() => Localizacao, value, () => RaisePropertyChanged(() => DescricaoLocalizacao)); }
        }

        /// <summary>
        /// When true, the search keeps only rows whose QuantidadePedir is above zero. The filter
        /// runs on the returned data, so changing this flag takes effect on the next search.
        /// </summary>
        public bool ExibirQuantidadePedirMaiorZero
        {
            get { return GetProperty(() => ExibirQuantidadePedirMaiorZero); }
            set { SetProperty(() => ExibirQuantidadePedirMaiorZero, value); }
        }

        /// <summary>
        /// Reads Itens directly, so it depends on SugestoesCompra having been assigned a list
        /// first.
        /// </summary>
        public bool PodeGerarPedido()
        {
            return SugestoesCompra.Itens.Any();
        }

        /// <summary>
        /// Sends either the selected rows or all rows. For example, with three rows highlighted and
        /// passed through ItensSelecionadosCommand, only those three DTOs go; with no recorded
        /// selection, or an empty one, every row goes. OfType drops any selected object that is not
        /// an item view model.
        /// </summary>
        private void GerarPedidoCompra()
        {
            var selecionados = _itensSelecionados.IsNotNull() && _itensSelecionados?.Count > 0 ? _itensSelecionados.OfType<SugestaoCompraItemViewModel>().Select(x => x.Dto).ToListEmptyWhenNull() : SugestoesCompra.Itens.Select(x => x.Dto).ToList();

            // The import screen receives new DTO objects, so assigning their fields there does not
            // change the rows on this screen; it also receives a fresh import view model built on
            // an empty SugestoesCompraDto.
            var parametros = new NavigationParameters
            {
                { "ProdutosSelecionados",  CopiarItens(selecionados)},
                { "ImportacaoParcialPedidoCompraViewModel", new ImportacaoParcialPedidoCompraViewModel(new SugestoesCompraDto(), _navigation) }
            };
            // The navigation callback is empty, so the outcome of the navigation is not examined
            // here.
            _navigation.Navegar(nameof(Views.ImportacaoParcialPedidoCompraFichaView), navigationResult =>
            {
            }, parametros);
        }

        /// <summary>
        /// Follows the same steps as GerarPedidoCompra, except that it targets the quotation import
        /// view and passes a quotation import view model.
        /// </summary>
        private void GerarCotacaoCompra()
        {
            var selecionados = _itensSelecionados.IsNotNull() && _itensSelecionados?.Count > 0 ? _itensSelecionados.OfType<SugestaoCompraItemViewModel>().Select(x => x.Dto).ToListEmptyWhenNull() : SugestoesCompra.Itens.Select(x => x.Dto).ToList();

            var parametros = new NavigationParameters
            {
                { "ProdutosSelecionados",  CopiarItens(selecionados)},
                { "ImportacaoParcialCotacaoCompraViewModel", new ImportacaoParcialCotacaoCompraViewModel(new SugestoesCompraDto(), _navigation) }
            };
            _navigation.Navegar(nameof(Views.ImportacaoParcialCotacaoCompraFichaView), navigationResult =>
            {
            }, parametros);
        }

        /// <summary>
        /// Builds a new SugestaoCompraDto for each input item and new SugestaoCompraGradeDto
        /// objects for its Grades, copying the listed properties field by field. A property missing
        /// from these initializers keeps its default on the copy, so a field added to either DTO
        /// must also be added here before the import screens can see it.
        /// </summary>
        private static List<SugestaoCompraDto> CopiarItens(IEnumerable<SugestaoCompraDto> itens)
        {
            return new List<SugestaoCompraDto>(itens.ToListEmptyWhenNull().Select(x => new SugestaoCompraDto
            {
                ProdutoReferencia = x.ProdutoReferencia,
                ProdutoEmpresaReferencia = x.ProdutoEmpresaReferencia,
                ProdutoDescricao = x.ProdutoDescricao,
                CodigoBarras = x.CodigoBarras,
                CodigoInterno = x.CodigoInterno,
                UnidadeMedida = x.UnidadeMedida,
                Marca = x.Marca,
                QuantidadeEstoqueAtual = x.QuantidadeEstoqueAtual,
                Saldo = x.Saldo,
                QuantidadeVendidaPeriodo = x.QuantidadeVendidaPeriodo,
                VendaDiaria = x.VendaDiaria,
                Sugestao = x.Sugestao,
                QuantidadePedir = x.QuantidadePedir,
                Fornecedor = x.Fornecedor,
                DataUltimaCompra = x.DataUltimaCompra,
                Grades = x.Grades.ToListEmptyWhenNull().Select(g => new SugestaoCompraGradeDto
                {
                    EstoqueReferencia = g.EstoqueReferencia,
                    Linha = g.Linha,
                    Coluna = g.Coluna,
                    CodigoBarras = g.CodigoBarras,
                    QuantidadeEstoqueAtual = g.QuantidadeEstoqueAtual,
                    Saldo = g.Saldo,
                    QuantidadeVendidaPeriodo = g.QuantidadeVendidaPeriodo,
                    VendaDiaria = g.VendaDiaria,
                    Sugestao = g.Sugestao,
                    QuantidadePedir = g.QuantidadePedir
                }).ToList()
            }));
        }

        /// <summary>
        /// The cast throws InvalidCastException if the view sends something that is not an
        /// ICollection. A null parameter leaves the field null, which makes the actions fall back
        /// to all rows.
        /// </summary>
        private void ObterItensSelecionados(object obj)
        {
            _itensSelecionados = (ICollection)obj;
        }
        /// <summary>
        /// Uses the same rule as the navigation actions: the recorded non-empty selection if there
        /// is one, otherwise every row in SugestoesCompra.
        /// </summary>
        public void Imprimir()
        {
            var selecionados = _itensSelecionados.IsNotNull() && _itensSelecionados?.Count > 0 ? _itensSelecionados.OfType<SugestaoCompraItemViewModel>().Select(x => x.Dto).ToListEmptyWhenNull() : SugestoesCompra.Itens.Select(x => x.Dto).ToList();


            // The report is built from the chosen DTOs; Processar's result is shown in a preview
            // dialog.
            var report = new ImpressoSugestaoCompra(selecionados);
            report.Processar().ShowPreviewDialog();
        }

        /// <summary>
        /// Each read of the property builds a new parameter. It opens the product list view and
        /// assigns the chosen entry to Produto. The validator rejects an entry whose ProdutoEmpresa
        /// is the null object and shows the centred message asking for a record of type 'Produto'.
        /// </summary>
        public ISelecaoCommandParameter ProdutoCommandParameter => new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>(
                                                                                                                                    "ProdutoServicoListaView",
                                                                                                                                    servico =>
                                                                                                                                    {
                                                                                                                                        Produto = servico;
                                                                                                                                    }, new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoEmpresa.IsNot<ProdutoEmpresaDtoNull>(), "Selecione um cadastro do tipo 'Produto'.", HorizontalAlignment.Center));

        /// <summary>
        /// Brand, group, subgroup and location use the same open-list-and-assign pattern without a
        /// validator, each writing to its own filter property.
        /// </summary>
        public ISelecaoCommandParameter MarcaCommandParameter => new SelecaoCommandParameter<MarcaDto>(
                                                                                                                                        "MarcaListaView",
                                                                                                                                        marca =>
                                                                                                                                        {
                                                                                                                                            Marca = marca;
                                                                                                                                        }, true);

        public ISelecaoCommandParameter GrupoCommandParameter => new SelecaoCommandParameter<GrupoDto>(
                                                                                                                                        "GrupoListaView",
                                                                                                                                        grupo =>
                                                                                                                                        {
                                                                                                                                            Grupo = grupo;
                                                                                                                                        }, true);

        public ISelecaoCommandParameter SubGrupoCommandParameter => new SelecaoCommandParameter<SubGrupoDto>(
                                                                                                                                        "ProdutoServicoSubGrupoListaView",
                                                                                                                                        subGrupo =>
                                                                                                                                        {
                                                                                                                                            SubGrupo = subGrupo;
                                                                                                                                        }, true);

        public ISelecaoCommandParameter LocalizacaoCommandParameter => new SelecaoCommandParameter<LocalizacaoDto>(
                                                                                                                                        "LocalizacaoListaView",
                                                                                                                                        localizacao =>
                                                                                                                                        {
                                                                                                                                            Localizacao = localizacao;
                                                                                                                                        }, true);

        /// <summary>
        /// Each Remover method puts the null-object DTO back rather than null. This keeps the .Id
        /// reads in GerarSugestao and the description getters working after a filter is cleared.
        /// </summary>
        public void RemoverProduto()
        {
            Produto = new ProdutoServicoEmpresaDtoNull();
        }
        public void RemoverLocalizacao()
        {
            Localizacao = new LocalizacaoDtoNull();
        }
        public void RemoverMarca()
        {
            Marca = new MarcaDtoNull();
        }
        public void RemoverGrupo()
        {
            Grupo = new GrupoDtoNull();
        }
        public void RemoverSubGrupo()
        {
            SubGrupo = new SubGrupoDtoNull();
        }
        /// <summary>
        /// Because the method is async void, a caller cannot observe a failure. The try/catch shows
        /// any error from the service call or the list building to the user, and the finally block
        /// hides the loader on success and on failure alike.
        /// </summary>
        private async void GerarSugestao()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");

                // Sends the period, the three numeric parameters, the ids of the product, brand,
                // subgroup and location filters, and the selected display option. A cleared filter
                // sends the Id of its null-object DTO.
                var dto = await _service.Canal<IMovimentacaoEntradaModuleService, Task<IEnumerable<SugestaoCompraDto>>>(x =>
                            x.ObterSugestaoCompra(DataInicial, DataFinal, EstoqueSeguranca, FrequenciaCompra, DiasFrete, Produto.Id, Marca.Id, SubGrupo.Id, Localizacao.Id, MostrarProdutos.ItemSelecionado));

                // The list is replaced rather than cleared, so bindings to SugestoesCompra receive
                // a property change and see only the new results.
                SugestoesCompra = new Lista<SugestaoCompraItemViewModel>();

                // Example: returned rows with QuantidadePedir of 5, 0 and -2 leave only the row
                // with 5 when the flag is on. Both branches order the rows by ProdutoDescricao
                // before wrapping them.
                if (ExibirQuantidadePedirMaiorZero)
                {
                    SugestoesCompra.AdicionarSemPosicionar(dto.Where(x => x.QuantidadePedir > decimal.Zero).OrderBy(x => x.ProdutoDescricao).Select(x => new SugestaoCompraItemViewModel(x)));
                }
                else
                {
                    SugestoesCompra.AdicionarSemPosicionar(dto.OrderBy(x => x.ProdutoDescricao).Select(x => new SugestaoCompraItemViewModel(x)));
                }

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
        /// Resets the screen to its starting state: an empty result list, both dates set to now,
        /// numeric parameters at 0, null-object filters, the quantity filter off, and a rebuilt
        /// option list.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            SugestoesCompra = new Lista<SugestaoCompraItemViewModel>();
            DataInicial = DateTime.Now;
            DataFinal = DateTime.Now;
            EstoqueSeguranca = 0;
            FrequenciaCompra = 0;
            DiasFrete = 0;
            Produto = new ProdutoServicoEmpresaDtoNull();
            Marca = new MarcaDtoNull();
            SubGrupo = new SubGrupoDtoNull();
            Localizacao = new LocalizacaoDtoNull();
            ExibirQuantidadePedirMaiorZero = false;
            MostrarProdutos = new Lista<CodigoDescricaoDto>();
            // Each entry pairs a Codigo with the description shown to the user; the chosen
            // CodigoDescricaoDto object itself is what the search passes on.
            MostrarProdutos.Adicionar(new CodigoDescricaoDto { Codigo = 1, Descricao = "Com quantidade negativa" });
            MostrarProdutos.Adicionar(new CodigoDescricaoDto { Codigo = 2, Descricao = "Com quantidade mínima atingida ou ultrapassada" });
            MostrarProdutos.Adicionar(new CodigoDescricaoDto { Codigo = 3, Descricao = "Com quantidade mínima ultrapassada" });
            MostrarProdutos.Adicionar(new CodigoDescricaoDto { Codigo = 4, Descricao = "Com quantidade máxima atingida ou ultrapassada" });
            MostrarProdutos.Adicionar(new CodigoDescricaoDto { Codigo = 5, Descricao = "Com quantidade máxima ultrapassada" });
            MostrarProdutos.Adicionar(new CodigoDescricaoDto { Codigo = 6, Descricao = "Com quantidade zerada" });
            MostrarProdutos.Adicionar(new CodigoDescricaoDto { Codigo = 7, Descricao = "Com quantidade maior que zero" });
            MostrarProdutos.Adicionar(new CodigoDescricaoDto { Codigo = 10, Descricao = "Todos" });
        }

        /// <summary>
        /// The command properties have public setters but are assigned only in the constructor,
        /// each bound to the method of matching purpose.
        /// </summary>
        public ICommand RemoverProdutoCommand { get; set; }
        public ICommand RemoverMarcaCommand { get; set; }
        public ICommand RemoverGrupoCommand { get; set; }
        public ICommand RemoverSubGrupoCommand { get; set; }
        public ICommand RemoverLocalizacaoCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand GerarPedidoCompraCommand { get; set; }
        public ICommand GerarCotacaoCompraCommand { get; set; }
        public ICommand ItensSelecionadosCommand { get; set; }
    }
}
