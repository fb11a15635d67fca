/*
 * Abstract view model behind the item-entry panel of a movement such as a sale, purchase note,
 * quote or service order: the user finds a product or service, sets quantity, price, stock, fiscal
 * operation, taxations, conversion factor and segmentation, then adds the item. The owning screen
 * injects callbacks through the constructor. The product search result comes back through
 * CallbackProdutoServico, which loads the price, any special stock handling and the conversion
 * factor list, while changes to taxations and the fiscal operation go straight to the alterou
 * callbacks. AdicionarItemCommand builds an ItemDto in CriarItemDto on a background task, passes
 * it with the three taxations to the owner, and then InicializarPropriedades clears the panel for
 * the next item. Dimension, area/volume and factor properties recompute Quantidade through chained
 * setters, and subclasses supply quantity validation and the creation of the stock view model.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.RetaguardaExterna.Tef;
using MelriRa.Application.Main.Dto.Vendas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Falcon;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.NotasFiscaisServico.Nfse;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Style.Buttons;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Infraestrutura.ViewModels.Notas.Util;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Segmentacao;
using Otus.Modulo.Movimentacoes.ViewModels.Itens;
using Otus.Modulo.Movimentacoes.Vendas.ViewModels.Componentes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class InclusaoItemViewModel : ViewModelValidationBase
    {
        /// <summary>
        /// Movement the item is being added to; its Saida, Tipo and defaults (seller, technician,
        /// price table, existing items) drive validation and the values copied into each new
        /// ItemDto.
        /// </summary>
        protected MovimentacaoDto MovimentacaoDto;
        /// <summary>
        /// Owner callback that receives each finished ItemDto together with the state, federal and
        /// IBS/CBS taxations current at the moment of adding.
        /// </summary>
        private readonly Action<ItemDto, MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.TributacaoEstadualDto, MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.TributacaoFederalDto, TributacaoIbsCbsDto> _adicionarItem;
        private readonly Action<OperacaoFiscalDto> _alterouOperacaoFiscal;
        private readonly Action<MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.TributacaoEstadualDto> _alterouTributacaoEstadual;
        private readonly Action<TributacaoIbsCbsDto> _alterouTributacaoIbsCbs;
        private readonly Action<MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.TributacaoFederalDto> _alterouTributacaoFederal;
        /// <summary>
        /// Opens the stock selection screen for special stocks; the Action argument is run
        /// afterwards to copy the chosen quantity back (SetarQuantidade is what this class passes).
        /// </summary>
        protected readonly Action<ISelecaoCommandParameter, Action> NavegarEstoque;
        /// <summary>
        /// Holds the DateTime last rebuilt from Quantidade by the QuantidadeEmHora getter.
        /// </summary>
        private DateTime _quantidadeEmHora;
        /// <summary>
        /// Set to true immediately before every assignment to Quantidade; this class only ever sets
        /// it, never clears it.
        /// </summary>
        public bool ValidandoQuantidade;
        /// <summary>
        /// Subscription to selection changes in FatoresSaida; it is disposed before a new one is
        /// made and when an item is built, so only the current product's factor list drives
        /// quantity and price.
        /// </summary>
        private IDisposable _whenAlterouItemSelecionadoSubscription;
        /// <summary>
        /// Marker description for the "no choice" entry, used both for the segmentation list and
        /// for the placeholder row at the top of the conversion factor list.
        /// </summary>
        private const string DescricaoSegmentacaoNenhum = "Nenhum";

        /// <summary>
        /// Stores the owner callbacks, then resets the panel and loads segmentations before the
        /// commands are created. Because InicializarPropriedades assigns Quantidade, the subclass's
        /// ValidarQuantidade override already runs here, before the body of the derived constructor
        /// has executed.
        /// </summary>
        protected InclusaoItemViewModel(MovimentacaoDto movimentacaoDto, Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico, Action<ItemDto, MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.TributacaoEstadualDto, MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.TributacaoFederalDto, TributacaoIbsCbsDto> adicionarItem, Action<ISelecaoCommandParameter, Action> navegarEstoque, Action<OperacaoFiscalDto> alterouOperacaoFiscal, Action<MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.TributacaoEstadualDto> alterouTributacaoEstadual, Action<MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.TributacaoFederalDto> alterouTributacaoFederal, Action<TributacaoIbsCbsDto> alterouTributacaoIbsCbs)
        {
            MovimentacaoDto = movimentacaoDto;
            _adicionarItem = adicionarItem;
            _alterouOperacaoFiscal = alterouOperacaoFiscal;
            _alterouTributacaoEstadual = alterouTributacaoEstadual;
            _alterouTributacaoFederal = alterouTributacaoFederal;
            _alterouTributacaoIbsCbs = alterouTributacaoIbsCbs;
            NavegarEstoque = navegarEstoque;
            InicializarPropriedades();
            InicializarSegmentacoes();
            // The search receives the text typed in DescricaoItem and reports the selected product
            // back through CallbackProdutoServico.
            PesquisarProdutoServicoCommand = new DelegateCommand(() => pesquisarProdutoServico(DescricaoItem, CallbackProdutoServico));
            RemoverProdutoServicoCommand = new DelegateCommand(InicializarPropriedades);
            // Adding is asynchronous and enabled only while PodeAdicionarItem holds; the
            // AsyncCommand is wrapped in a DelayedCommand with a delay argument of 250.
            AdicionarItemCommand = new DelayedCommand(new AsyncCommand(AdicionarItem, PodeAdicionarItem), 250);
            MudarFocoQuantidadeCommand = new DelegateCommand(MudarFocoQuantidade);
            // Abastecimento import is offered only on a fuel-station install that is not PAF and
            // only for ECF movements; the value is computed once here and never recomputed.
            PodeImportarAbastecimento = DadosSistema.IsPostoCombustivel && !DadosSistema.IsPaf && movimentacaoDto.Tipo == TipoMovimentacao.Ecf;
            RemoverOperacaoFiscalCommand = new DelegateCommand(RemoverOperacaoFiscal, PodeRemoverOperacaoFiscal);
            RemoverTributacaoFederalCommand = new DelegateCommand(RemoverTributacaoFederal, PodeRemoverTributacaoFederal);
            RemoverTributacaoEstadualCommand = new DelegateCommand(RemoverTributacaoEstadual, PodeRemoverTributacaoEstadual);
            RemoverTributacaoIbsCbsCommand = new DelegateCommand(RemoverTributacaoIbsCbs, PodeRemoverTributacaoIbsCbs);
        }

        #region TributacaoEstadual

        /// <summary>
        /// Each read builds a new selection parameter that opens the state taxation list and
        /// assigns the chosen record to TributacaoEstadual, which in turn notifies the owner.
        /// </summary>
        public SelecaoCommandParameter<TributacaoEstadualDto> TributacaoEstadualCommandParameter => new("TributacaoEstadualListaView", tributacaoEstadual => TributacaoEstadual = tributacaoEstadual, true);

        public TributacaoEstadualDto TributacaoEstadual
        {
            get => GetProperty(() => TributacaoEstadual);
            // The owner callback runs from the SetProperty change action, so it fires only when
            // the value actually changes.
            set => SetProperty(() => TributacaoEstadual, value, () => OnAlterouTributacaoEstadual(value));
        }

        private void OnAlterouTributacaoEstadual(TributacaoEstadualDto tributacaoEstadual)
        {
            _alterouTributacaoEstadual(tributacaoEstadual);
        }

        #endregion TributacaoEstadual

        #region TributacaoEstadual

        public ICommand RemoverTributacaoEstadualCommand { get; }

        /// <summary>
        /// Removal is enabled only while a real taxation is set; removing replaces it with the null
        /// object rather than null, so the Is&lt;&gt; checks here and in the owner keep working.
        /// </summary>
        private bool PodeRemoverTributacaoEstadual()
        {
            return !TributacaoEstadual.Is<TributacaoEstadualDtoNull>();
        }

        private void RemoverTributacaoEstadual()
        {
            TributacaoEstadual = new TributacaoEstadualDtoNull();
        }

        #endregion TributacaoEstadual

        #region TributacaoFederal

        /// <summary>
        /// Same selection pattern as the state taxation, but it opens the federal taxation list and
        /// writes to TributacaoFederal.
        /// </summary>
        public SelecaoCommandParameter<TributacaoFederalDto> TributacaoFederalCommandParameter => new("TributacaoFederalListaView", tributacaoFederal => TributacaoFederal = tributacaoFederal, true);

        public TributacaoFederalDto TributacaoFederal
        {
            get => GetProperty(() => TributacaoFederal);
            set => SetProperty(() => TributacaoFederal, value, () => OnAlterouTributacaoFederal(value));
        }

        /// <summary>
        /// Conversion factor choices for the current product; once a product with factors is
        /// loaded, the first row is the "Nenhum" placeholder with factor 1.00.
        /// </summary>
        public Lista<FatorConversaoSaidaDto> FatoresSaida
        {
            get => GetProperty(() => FatoresSaida);
            set => SetProperty(() => FatoresSaida, value);
        }

        private void OnAlterouTributacaoFederal(TributacaoFederalDto tributacaoFederal)
        {
            _alterouTributacaoFederal(tributacaoFederal);
        }

        #endregion TributacaoFederal

        #region TributacaoFederal

        public ICommand RemoverTributacaoFederalCommand { get; }

        private bool PodeRemoverTributacaoFederal()
        {
            return !TributacaoFederal.Is<TributacaoFederalDtoNull>();
        }

        private void RemoverTributacaoFederal()
        {
            TributacaoFederal = new TributacaoFederalDtoNull();
        }

        #endregion TributacaoFederal

        #region OperacaoFiscal

        /// <summary>
        /// Checks the chosen fiscal operation against the movement direction by CFOP before
        /// accepting it; for example a CFOP of 5102 passes on an outgoing movement, while 1102
        /// throws "Informe uma CFOP de saída." and leaves OperacaoFiscal unchanged.
        /// </summary>
        public virtual SelecaoCommandParameter<OperacaoFiscalDto> OperacaoFiscalCommandParameter => new("OperacaoFiscalListaView", operacaoFiscal =>
        {
            if (MovimentacaoDto.Saida && operacaoFiscal.Cfop.Codigo < 5000)
                throw new Exception("Informe uma CFOP de saída.");

            // A CFOP of exactly 5000 passes both checks.
            if (MovimentacaoDto.Saida == false && operacaoFiscal.Cfop.Codigo > 5000)
                throw new Exception("Informe uma CFOP de entrada.");

            OperacaoFiscal = operacaoFiscal;
        }, true);

        public void ValidarCfop(int cfop)
        {
        }

        public ICommand RemoverOperacaoFiscalCommand { get; }

        /// <summary>
        /// Enabled only while a real fiscal operation is set; removal stores OperacaoFiscalDtoNull.
        /// </summary>
        private bool PodeRemoverOperacaoFiscal()
        {
            return !OperacaoFiscal.Is<OperacaoFiscalDtoNull>();
        }

        private void RemoverOperacaoFiscal()
        {
            OperacaoFiscal = new OperacaoFiscalDtoNull();
        }

        /// <summary>
        /// Every change is forwarded to the owner; CallbackProdutoServico also reads this value to
        /// decide whether special stock handling applies and whether to lock the operation.
        /// </summary>
        public OperacaoFiscalDto OperacaoFiscal
        {
            get => GetProperty(() => OperacaoFiscal);
            set => SetProperty(() => OperacaoFiscal, value, () => OnAlterouOperacaoFiscal(value));
        }

        private void OnAlterouOperacaoFiscal(OperacaoFiscalDto operacaoFiscal)
        {
            _alterouOperacaoFiscal(operacaoFiscal);
        }

        #endregion OperacaoFiscal

        #region TributacaoIbsCbs

        /// <summary>
        /// Same selection pattern for the IBS/CBS taxation, assigning to TributacaoIbsCbs.
        /// </summary>
        public SelecaoCommandParameter<TributacaoIbsCbsDto> TributacaoIbsCbsCommandParameter => new("TributacaoIbsCbsListaView", tributacaoIbsCbs => TributacaoIbsCbs = tributacaoIbsCbs, true);

        public TributacaoIbsCbsDto TributacaoIbsCbs
        {
            get => GetProperty(() => TributacaoIbsCbs);
            set => SetProperty(() => TributacaoIbsCbs, value, () => OnAlterouTributacaoIbsCbs(value));
        }

        private void OnAlterouTributacaoIbsCbs(TributacaoIbsCbsDto tributacaoIbsCbs)
        {
            _alterouTributacaoIbsCbs(tributacaoIbsCbs);
        }

        #endregion TributacaoIbsCbs

        #region TributacaoIbsCbs

        public ICommand RemoverTributacaoIbsCbsCommand { get; }

        private bool PodeRemoverTributacaoIbsCbs()
        {
            return !TributacaoIbsCbs.Is<TributacaoIbsCbsDtoNull>();
        }

        private void RemoverTributacaoIbsCbs()
        {
            TributacaoIbsCbs = new TributacaoIbsCbsDtoNull();
        }

        #endregion TributacaoIbsCbs

        public bool PodeImportarAbastecimento
        {
            get => GetProperty(() => PodeImportarAbastecimento);
            set => SetProperty(() => PodeImportarAbastecimento, value);
        }

        public string DescricaoItem
        {
            get => GetProperty(() => DescricaoItem);
            set => SetProperty(() => DescricaoItem, value);
        }

        /// <summary>
        /// Static, so one selected product is shared by every instance of every subclass;
        /// InicializarPropriedades in any instance resets it to ProdutoServicoEmpresaDtoNull.
        /// </summary>
        public static ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get; protected set; }

        /// <summary>
        /// The attribute on this property (and on Preco) rejects values of zero or below, which
        /// keeps Valid false, and with it PodeAdicionarItem, until a positive amount is entered.
        /// </summary>
        [NaoPermitirValorMenorIgualZero]
        public decimal Quantidade
        {
            get => GetProperty(() => Quantidade);
            set
            {
                // The flag goes up before the value is stored, and the subclass's
                // ValidarQuantidade runs after it on every assignment, including the resets to 0
                // and 1 made in this class.
                ValidandoQuantidade = true;
                SetProperty(() => Quantidade, value);
                ValidarQuantidade();
            }
        }

        /// <summary>
        /// Shows Quantidade in hours as HHH:MM; 1.75 becomes 1 hour plus 0.75 × 60 = 45 minutes,
        /// giving "001:45", with minutes rounded half away from zero.
        /// </summary>
        public string QuantidadeEmHorasDisplay
        {
            get
            {
                var horas = (int)Quantidade;
                decimal decimalMinutos = (Quantidade - (int)Quantidade) * 60;
                var minutos = (int)Math.Round(decimalMinutos, MidpointRounding.AwayFromZero);
                return $"{HelperInteger.ToStringLeftZero(horas, 3)}:{HelperInteger.ToStringLeftZero(minutos, 2)}";
            }
            set
            {
                // The left three-character part is read as hours and the right two-character part
                // as minutes; for example "002:30" gives 2 × 60 + 30 = 150 minutes, so Quantidade
                // becomes 2.5.
                var hora = HelperString.ToInt(HelperString.CopiarTexto(value,Sentido.Esquerda,3));
                var minutos = HelperString.ToInt(HelperString.CopiarTexto(value,Sentido.Direita,2));
                var totalMinutos = (hora * 60) + minutos;
                Quantidade = (decimal)totalMinutos / 60;
            }
        }

        /// <summary>
        /// Alternative hour view for time-picker editors: the getter turns Quantidade into a time
        /// of day, and the setter turns a time of day back into decimal hours.
        /// </summary>
        public DateTime QuantidadeEmHora
        {
            get
            {
                // Quantidade 1.5 gives 90 minutes, which formats as "01:30" and is parsed into a
                // DateTime carrying that time; the hh format holds only the hours within a day, so
                // the value covers less than 24 hours.
                var timeSpan = TimeSpan.FromMinutes((double)Math.Round(Quantidade * 60));
                _quantidadeEmHora = Convert.ToDateTime(timeSpan.ToString(@"hh\:mm"));
                return GetProperty(() => _quantidadeEmHora);
            }
            set
            {
                // Only the time of day is used: 01:30 gives 90 / 60 = 1.5; Quantidade is updated
                // before this property's own value is stored.
                Quantidade = (decimal)value.TimeOfDay.TotalMinutes / 60;
                SetProperty(() => QuantidadeEmHora, value);
            }
        }

        public bool MostrarQuantidadeEmHora
        {
            get => GetProperty(() => MostrarQuantidadeEmHora);
            set => SetProperty(() => MostrarQuantidadeEmHora, value);
        }

        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get => GetProperty(() => TipoEstoque);
            // Quantity can be typed when a stock view model exists, or whenever the item is not
            // fuel; fuel without a stock view model keeps the field locked.
            set => SetProperty(() => TipoEstoque, value, () => PodeInformarQuantidade = TipoEstoque != null || !Combustivel);
        }

        [NaoPermitirValorMenorIgualZero]
        public decimal Preco
        {
            get => GetProperty(() => Preco);
            set => SetProperty(() => Preco, value);
        }

        public string Observacao
        {
            get => GetProperty(() => Observacao);
            set => SetProperty(() => Observacao, value);
        }

        public string PrecoOriginalToText
        {
            get => GetProperty(() => PrecoOriginalToText);
            set => SetProperty(() => PrecoOriginalToText, value);
        }

        public bool EstoqueNegativo
        {
            get => GetProperty(() => EstoqueNegativo);
            set => SetProperty(() => EstoqueNegativo, value);
        }

        #region Fator de Conversão

        /// <summary>
        /// Each dimension setter recomputes the area or volume, which then recomputes Quantidade
        /// through the selected factor.
        /// </summary>
        public decimal Comprimento
        {
            get => GetProperty(() => Comprimento);
            set
            {
                SetProperty(() => Comprimento, value);
                AtualizarAreaVolume();
            }
        }

        public decimal Largura
        {
            get => GetProperty(() => Largura);
            set
            {
                SetProperty(() => Largura, value);
                AtualizarAreaVolume();
            }
        }

        public decimal Profundidade
        {
            get => GetProperty(() => Profundidade);
            set
            {
                SetProperty(() => Profundidade, value);
                AtualizarAreaVolume();
            }
        }

        public decimal QuantidadeAreaVolume
        {
            get => GetProperty(() => QuantidadeAreaVolume);
            set
            {
                SetProperty(() => QuantidadeAreaVolume, value);
                AtualizarQuantidade();
            }
        }

        /// <summary>
        /// Recalculates only when both length and width are non-zero; with depth 0 the result is an
        /// area (2 × 3 = 6), otherwise a volume (2 × 3 × 0.5 = 3). Assigning QuantidadeAreaVolume
        /// triggers AtualizarQuantidade.
        /// </summary>
        private void AtualizarAreaVolume()
        {
            if ((Comprimento != 0) && (Largura != 0))
            {
                QuantidadeAreaVolume = (Profundidade == 0) ? Comprimento * Largura : Comprimento * Largura * Profundidade;
            }

            // Raised even when nothing was recalculated, so the bound quantity editor re-reads its
            // value.
            RaisePropertyChanged("Quantidade");
        }

        /// <summary>
        /// Converts the area/volume into the item quantity using the selected factor; this needs
        /// FatoresSaida to have a selected item whenever QuantidadeAreaVolume is non-zero.
        /// </summary>
        private void AtualizarQuantidade()
        {
            if (QuantidadeAreaVolume != 0)
            {
                var dto = FatoresSaida.ItemSelecionado;
                var fator = ObjectToDecimalConverter.TryConvertToDecimal(dto.FatorConversaoQuantidade);
                var quantidade = dto.Multiplicacao ? QuantidadeAreaVolume * fator : QuantidadeAreaVolume / fator;
                // Area 6 with a dividing factor of 2.5 gives 2.4; with Arredondar set, a result
                // that differs from quantidade.TruncarValor(0) becomes that value plus one, while
                // a result already equal to it is kept.
                Quantidade = !dto.Arredondar ? quantidade : (quantidade == quantidade.TruncarValor(0)) ? quantidade : quantidade.TruncarValor(0) + 1;
            }

            RaisePropertyChanged("Quantidade");
        }

        #endregion Fator de Conversão

        /// <summary>
        /// Runs on a task-pool task; the item is built from the current field values and passed to
        /// the owner, and the panel is then reset. An exception from CriarItemDto (for example the
        /// below-cost check) stops the task before the reset.
        /// </summary>
        protected virtual Task AdicionarItem()
        {
            return Task
                .Factory
                .StartNew(() =>
                {
                    // CriarItemDto must run before InicializarPropriedades, because the reset
                    // replaces the product, quantity, price and the other fields the item is built
                    // from.
                    _adicionarItem(CriarItemDto(), TributacaoEstadual, TributacaoFederal, TributacaoIbsCbs);

                    InicializarPropriedades();
                });
        }

        public MovimentacaoObjetoDto MovimentacaoObjetoDto { get; set; }

        public MovimentacaoAnimalDto MovimentacaoAnimalDto { get; set; }

        public PessoaDto Vendedor { get; set; }

        public PessoaDto Tecnico { get; set; }

        #region SolicitarNumeroPedidoItemFornecedor

        public bool SolicitarNumeroPedidoItemFornecedor
        {
            get => GetProperty(() => SolicitarNumeroPedidoItemFornecedor);
            set => SetProperty(() => SolicitarNumeroPedidoItemFornecedor, value);
        }

        /// <summary>
        /// The supplier order-number option is shown only for outgoing movements.
        /// </summary>
        public Visibility SolicitarNumeroPedidoItemFornecedorVisivel => MovimentacaoDto.Saida ? Visibility.Visible : Visibility.Collapsed;

        #endregion SolicitarNumeroPedidoItemFornecedor

        #region Segmentacoes

        public Lista<SegmentacaoDto> Segmentacoes
        {
            get => GetProperty(() => Segmentacoes);
            set => SetProperty(() => Segmentacoes, value);
        }

        /// <summary>
        /// Segmentation is offered only on quotes, and only when the outgoing-movement
        /// configuration enables item segmentation.
        /// </summary>
        public bool MostrarSegmentacao => MovimentacaoDto.Tipo == TipoMovimentacao.Orcamento && DadosSistema.ConfiguracaoDto.Saida.UtilizarFuncionalidadeSegmentacaoItensOrcamento.Valor;

        /// <summary>
        /// Each read returns a new parameter that opens the segmentation form with a fresh
        /// SegmentacaoViewModel over an empty SegmentacaoDto.
        /// </summary>
        public ISelecaoCommandParameter AdicionarSegmentacaoCommand
        {
            get
            {
                var segmentacaoCommandParameter = new SelecaoCommandParameter<SegmentacaoDto>("SegmentacaoFichaView", segmentacao =>
                {
                    // The cache is invalidated so later loads include the newly saved
                    // segmentation, which is then added to the list and selected by Id.
                    SegmentacaoCache.Invalidar();
                    Segmentacoes.Adicionar(segmentacao);
                    Segmentacoes.Posicionar(x => x.Id.Equals(segmentacao.Id));
                }, true);

                segmentacaoCommandParameter.AdicionarParametro(nameof(SegmentacaoViewModel), new SegmentacaoViewModel(new SegmentacaoDto()));

                return segmentacaoCommandParameter;
            }
        }

        /// <summary>
        /// Always creates a new empty list, so bindings never see null; it is filled from the cache
        /// and set to "Nenhum" only when segmentation is shown.
        /// </summary>
        private void InicializarSegmentacoes()
        {
            SegmentacaoCache.Invalidar();

            Segmentacoes = new Lista<SegmentacaoDto>();

            if (!MostrarSegmentacao)
                return;

            Segmentacoes.Adicionar(SegmentacaoCache.Obter());
            Segmentacoes.Posicionar(x => x.Descricao.Equals(DescricaoSegmentacaoNenhum));
        }

        /// <summary>
        /// Returns the selected segmentation, or SegmentacaoDtoNull when the list is null, nothing
        /// is selected, or the selection is the "Nenhum" entry.
        /// </summary>
        protected SegmentacaoDto ObterSegmentacaoSelecionada()
        {
            var segmentacaoSelecionada = Segmentacoes?.ItemSelecionado;

            if (!segmentacaoSelecionada.IsNull() && !segmentacaoSelecionada.Descricao.Equals(DescricaoSegmentacaoNenhum))
                return segmentacaoSelecionada;

            return new SegmentacaoDtoNull();
        }

        #endregion Segmentacoes

        /// <summary>
        /// Builds the ItemDto from the panel state. It may throw on a price below cost, it appends
        /// factor details to Observacao, and it finishes by dropping the factor subscription and
        /// clearing the factor fields.
        /// </summary>
        protected virtual ItemDto CriarItemDto()
        {
            // Selling below the product's cost price requires the PermitirVenderAbaixoPrecoCusto
            // permission; when it is not granted, the exception aborts the add and no item is
            // created.
            if (Preco < ProdutoServicoEmpresa.Preco.Custo.Valor)
            {
                var tag = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderAbaixoPrecoCusto>();
                if (tag == null)
                {
                    throw new Exception("Venda com preço abaixo do preço de custo não permitida.");
                }
            }

            // The calculation text is appended only when a real factor (not the "Nenhum"
            // placeholder) is selected and the configuration asks for factor data to be printed.
            if (FatoresSaida.Itens.Any() && FatoresSaida.ItemSelecionado.Descricao != DescricaoSegmentacaoNenhum && DadosSistema.ConfiguracaoDto.Saida.ImprimirDadosFatorConversaoSaida.Valor)
            {
                var dto = FatoresSaida.ItemSelecionado;
                var fator = ObjectToDecimalConverter.TryConvertToDecimal(dto.FatorConversaoQuantidade);
                var quantidade = dto.Multiplicacao ? QuantidadeAreaVolume * fator : QuantidadeAreaVolume / fator;
                // With Arredondar, the converted quantity shown in the text goes through
                // TruncarDuasCasasDecimais instead of the whole-number rounding used for
                // Quantidade.
                var quantidadeAreaVolume = dto.Arredondar ? quantidade.TruncarDuasCasasDecimais() : quantidade;
                var observacaoDadosFatorConversao = "";

                if (dto.CalculaMetrosQuadrados)
                {
                    observacaoDadosFatorConversao = string.Format("{0:F2}x{1:F2} = ", Comprimento, Largura);
                }
                else if (dto.CalculaMetrosCubicos)
                {
                    observacaoDadosFatorConversao = string.Format("{0:F2}x{1:F2}x{2:F2} = ", Comprimento, Largura, Profundidade);
                }

                var separador = "*";
                if (!dto.Multiplicacao)
                    separador = "/";

                // For a 2 × 3 area divided by a factor of 2.5, the text reads like "2.00x3.00 =
                // 6.00(<factor>) / 2.50 = 2.4 - 3(<unit>)" (the decimal separator follows the
                // current culture). The text is appended, so earlier observation text is kept.
                Observacao += observacaoDadosFatorConversao +
                              string.Format("{0:F2}({1}) {2} {3:F2} = {4} - {5}({6})", QuantidadeAreaVolume,
                                  dto.Descricao,
                                  separador,
                                  fator,
                                  quantidadeAreaVolume,
                                  Quantidade,
                                  ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida.Descricao);
            }

            var result = new ItemDto
                             {
                                 ProdutoServicoEmpresaReferencia = ProdutoServicoEmpresa.Id,
                                 PrecoUnitarioInformado = Preco,
                                 QuantidadeInformada = Quantidade,
                                 ObservacaoDigitada = Observacao ?? ""
                             };

            // Without a stock view model, a plain EstoqueDto is built from the product's own stock
            // Id and the typed quantity.
            result.Estoque = TipoEstoque.IsNotNull() ? TipoEstoque.Dto : new EstoqueDto { Id = ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Id, Quantidade = Quantidade };
            // Seller, technician, object and animal fall back to the movement's values when the
            // panel holds their null objects; object and animal use the movement's first entry, or
            // a null object when the movement has none.
            result.VendedorResponsavel = Vendedor.Is<PessoaDtoNull>() ? MovimentacaoDto.VendedorResponsavel : Vendedor;
            result.MovimentacaoObjeto = MovimentacaoObjetoDto.IsNot<MovimentacaoObjetoDtoNull>() ? MovimentacaoObjetoDto : MovimentacaoDto.Objetos.FirstOrDefault() ?? new MovimentacaoObjetoDtoNull();
            result.MovimentacaoAnimal = MovimentacaoAnimalDto.IsNot<MovimentacaoAnimalDtoNull>() ? MovimentacaoAnimalDto : MovimentacaoDto.Animais.FirstOrDefault() ?? new MovimentacaoAnimalDtoNull();
            result.TecnicoResponsavel = Tecnico.Is<PessoaDtoNull>() ? MovimentacaoDto.TecnicoResponsavel : Tecnico;
            result.TabelaPreco = MovimentacaoDto.TabelaPreco;
            result.LimiteDesconto = ProdutoServicoEmpresa.LimiteDesconto;
            result.CondicaoEspecial = ProdutoServicoEmpresa.CondicaoEspecial;
            result.CalculadoPeloSistema = MovimentacaoDto.CalculadoPeloSistema;
            result.PessoaMovimentacao = MovimentacaoDto.Pessoa;
            result.EmpresaMovimentacao = MovimentacaoDto.Empresa;
            result.IndicadorOperacaoMovimentacao = MovimentacaoDto.IndicadorOperacao;
            result.IndicadorPresencaCompradorMovimentacao = MovimentacaoDto.IndicadorPresencaComprador;
            result.NaturezaOperacaoMovimentacao = MovimentacaoDto.NaturezaOperacao;
            result.TipoMovimentacao = MovimentacaoDto.Tipo;
            // Adds up the quantities of lines already in the movement for the same product; for
            // example, earlier lines of 2 and 3 give 5.
            result.QuantidadeVendidaMovimentacao = MovimentacaoDto.Itens
                .Where(x => x.ProdutoServicoEmpresaReferencia.Equals(ProdutoServicoEmpresa.Id))
                .Sum(x => x.QuantidadeInformada);
            result.DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia;
            result.FatoresConversaoSaida = ProdutoServicoEmpresa.ProdutoServico.FatoresConversaoSaida;
            result.VendaOrgaoGovernamental = MovimentacaoDto.VendaOrgaoGovernamental;
            result.PercentualReducaoAliquota = MovimentacaoDto.PercentualReducaoAliquota;

            // Assigned only when a fiscal operation is set, so otherwise the ItemDto keeps
            // whatever OperacaoFiscal it is created with.
            if (OperacaoFiscal.IsNotNull())
                result.OperacaoFiscal = OperacaoFiscal;

            // The selected factor object is stored by reference and the current dimensions are
            // written onto it, so the entry in FatoresSaida holds the same values.
            if (FatoresSaida.Itens.Any() && FatoresSaida.ItemSelecionado.Descricao != DescricaoSegmentacaoNenhum)
            {
                result.FatorConversaoSaidaUtilizado = FatoresSaida.ItemSelecionado;
                result.FatorConversaoSaidaUtilizado.QuantidadeAreavolume = QuantidadeAreaVolume;
                result.FatorConversaoSaidaUtilizado.Comprimento = Comprimento;
                result.FatorConversaoSaidaUtilizado.Largura = Largura;
                result.FatorConversaoSaidaUtilizado.Profundidade = Profundidade;
            }

            result.Segmentacao = ObterSegmentacaoSelecionada();
            result.BloquearAlteracaoOperacaoFiscal = BloquearAlteracaoOperacaoFiscal;

            // The subscription is dropped before the list is cleared, so a selection change raised
            // while clearing cannot run the handler that resets Quantidade to 1 and reloads Preco.
            _whenAlterouItemSelecionadoSubscription?.Dispose();

            LimparFatorConversaoPropriedades();

            return result;
        }

        /// <summary>
        /// Plain property without change notification; CallbackProdutoServico sets it and it is
        /// copied into each ItemDto.
        /// </summary>
        public bool BloquearAlteracaoOperacaoFiscal { get; set; }

        /// <summary>
        /// Adding requires a real product and a passing validation state, so the positive quantity
        /// and price rules must hold.
        /// </summary>
        protected virtual bool PodeAdicionarItem()
        {
            return ProdutoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>() && Valid;
        }

        /// <summary>
        /// Returns the panel to its empty state; it is called by the constructor, by
        /// RemoverProdutoServicoCommand, after each add, and when the product's quantity check
        /// fails. Taxations, fiscal operation and segmentation are left unchanged.
        /// </summary>
        protected virtual void InicializarPropriedades()
        {
            DescricaoItem = string.Empty;
            ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
            // Assigning 0 runs the Quantidade setter, which also runs ValidarQuantidade.
            Quantidade = 0;
            Preco = 0;
            PrecoOriginalToText = string.Empty;
            // Changing this from true to false runs MudarFoco, which moves focus back to the
            // description field.
            PodeFocoQuantidade = false;
            EstoqueNegativo = false;
            // The old stock view model is disposed before the reference is dropped; setting null
            // then recomputes PodeInformarQuantidade as !Combustivel.
            TipoEstoque?.Dispose();
            TipoEstoque = null;
            MostrarQuantidadeEmHora = false;
            MovimentacaoObjetoDto = new MovimentacaoObjetoDtoNull();
            MovimentacaoAnimalDto = new MovimentacaoAnimalDtoNull();
            Tecnico = new PessoaDtoNull();
            Vendedor = new PessoaDtoNull();
            FatoresSaida = new Lista<FatorConversaoSaidaDto>();
        }

        /// <summary>
        /// Dimensions are zeroed after the list is cleared; with Comprimento at 0,
        /// AtualizarAreaVolume skips its calculation, and with QuantidadeAreaVolume at 0,
        /// AtualizarQuantidade does not read the now empty selection.
        /// </summary>
        public void LimparFatorConversaoPropriedades()
        {
            FatoresSaida.Limpar();
            Comprimento = 0;
            Largura = 0;
            Profundidade = 0;
            QuantidadeAreaVolume = 0;
            MostrarFatorConversaoSaida = false;
            MostrarCalculoArea = false;
        }

        /// <summary>
        /// Receives the product chosen in the search and, in order, sets the price, checks the
        /// quantity, decides on special stock handling, replaces the description, rebuilds the
        /// conversion factor list and finally moves focus to the quantity.
        /// </summary>
        protected virtual void CallbackProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            ProdutoServicoEmpresa = produtoServicoEmpresaDto;
            // The price comes from Precos.ObterPreco for this product and movement; on outgoing
            // movements the sale price is also shown as the original price for reference.
            Preco = Precos.ObterPreco(produtoServicoEmpresaDto, MovimentacaoDto);

            if (MovimentacaoDto.Saida)
            {
                PrecoOriginalToText = $"Preço original: {HelperDecimal.FormatarCampoValor(produtoServicoEmpresaDto.Preco.Venda.Valor, 2, 0, false)}";
            }

            MostrarQuantidadeEmHora = produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.IsHora;

            // When the subclass rejects the product's quantity, the whole panel is reset and the
            // product is discarded.
            if (!ValidarQuantidadeCallbackProdutoServico(produtoServicoEmpresaDto))
            {
                InicializarPropriedades();
                return;
            }

            // Cleared for every new product; it is set again below only when the conditions for
            // locking hold.
            BloquearAlteracaoOperacaoFiscal = false;

            var deveAdicionarInformacaoEstoqueEspecial = DeveAdicionarInformacaoEstoqueEspecial(produtoServicoEmpresaDto);

            // The stock screen is used only for products (no service part) whose stock is not
            // normal and needs the extra information, and only when no fiscal operation is set or
            // the set one moves stock.
            if (ProdutoServicoEmpresa.ServicoEmpresa.Is<ServicoEmpresaDtoNull>() &&
                !ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsNormal &&
                deveAdicionarInformacaoEstoqueEspecial && (OperacaoFiscal.IsNull() || OperacaoFiscal.Is<OperacaoFiscalDtoNull>() || OperacaoFiscal.MovimentaEstoque))
            {
                // CriarTipoEstoque must assign TipoEstoque, because the following lines call it
                // directly; SetarQuantidade is registered so quantity changes in the stock view
                // model flow back into Quantidade.
                CriarTipoEstoque();
                TipoEstoque.ProjectedAsViewModel();
                TipoEstoque.ActionSetarQuantidade(SetarQuantidade);

                // When the typed text matches a grade barcode, that grade is preselected with
                // quantity 1 and the stock screen is skipped; otherwise the stock screen opens.
                if (!PesquisarGrade())
                    NavegarEstoque(TipoEstoque.EstoqueCommandParameter, SetarQuantidade);
            }
            else
            {
                // On an outgoing movement, a fiscal operation that does not move stock also locks
                // the fiscal operation combo for this item.
                if (MovimentacaoDto.Saida && OperacaoFiscal.IsNotNull() && OperacaoFiscal.IsNot<OperacaoFiscalDtoNull>() && !OperacaoFiscal.MovimentaEstoque)
                {
                    //deixando combobox operacao fiscal desabilitada quando operação fiscal de produto nao movimenta estoque
                    BloquearAlteracaoOperacaoFiscal = true;
                }

                TipoEstoque?.Dispose();
                TipoEstoque = null;
                // Set after clearing TipoEstoque, because that setter recomputes this flag and
                // could have left it true for non-fuel items.
                PodeInformarQuantidade = false;
            }

            // The typed search text is replaced with the product's text only after PesquisarGrade
            // has used it for the barcode match.
            DescricaoItem = produtoServicoEmpresaDto.ToText;

            _whenAlterouItemSelecionadoSubscription?.Dispose();

            LimparFatorConversaoPropriedades();

            if (produtoServicoEmpresaDto.ProdutoServico.FatoresConversaoSaida.Any())
            {
                // A "Nenhum" placeholder with factor 1.00 and the current price comes first, so
                // choosing it means selling in the base unit; the product's own factors follow and
                // the first row is selected.
                FatoresSaida.Adicionar(new FatorConversaoSaidaDto
                {
                    Descricao = DescricaoSegmentacaoNenhum,
                    PrecoAlternativo = Preco,
                    FatorConversaoQuantidade = 1.00
                });

                FatoresSaida.Adicionar(produtoServicoEmpresaDto.ProdutoServico.FatoresConversaoSaida);
                FatoresSaida.PosicionarNoPrimeiro();

                // A factor whose CodigoBarras equals DescricaoItem becomes the selection, and its
                // alternative price replaces Preco when UtilizaPrecoAlternativo is set.
                var fatorCodigoBarras = FatoresSaida.Itens.FirstOrDefault(x => x.CodigoBarras == DescricaoItem);
                if (fatorCodigoBarras.IsNotNull())
                {
                    FatoresSaida.ItemSelecionado = fatorCodigoBarras;

                    if (FatoresSaida.ItemSelecionado.UtilizaPrecoAlternativo)
                        Preco = FatoresSaida.ItemSelecionado.PrecoAlternativo;
                }

                // The factor selector is shown only when the other factor display,
                // MostrarFatorConversao, is off.
                MostrarFatorConversaoSaida = !MostrarFatorConversao;
                AtualizarMostrarCalculoArea();
                AtualizarMostrarQuantidadeFator();

                // Every later factor change resets the dimensions, sets Quantidade to 1 and takes
                // either the factor's alternative price or the standard price recomputed for the
                // product.
                _whenAlterouItemSelecionadoSubscription = FatoresSaida.WhenAlterouItemSelecionado.Subscribe(_ =>
                {
                    AtualizarMostrarCalculoArea();
                    AtualizarMostrarQuantidadeFator();
                    Comprimento = 0;
                    Largura = 0;
                    Profundidade = 0;
                    QuantidadeAreaVolume = 0;
                    Quantidade = 1;
                    Preco = FatoresSaida.ItemSelecionado.UtilizaPrecoAlternativo ? FatoresSaida.ItemSelecionado.PrecoAlternativo : Precos.ObterPreco(produtoServicoEmpresaDto, MovimentacaoDto);
                });
            }

            // Moving from false to true triggers MudarFoco, which sends focus to the quantity
            // field.
            PodeFocoQuantidade = true;
        }

        /// <summary>
        /// Normalises the typed text by removing diacritics and lower-casing it, then looks for a
        /// matching grade barcode, first in a grade stock and then in lots that hold grade stocks.
        /// </summary>
        private bool PesquisarGrade()
        {
            var informacaoPesquisa = DescricaoItem.RemoveDiacritics().ToLower();
            // The as casts give null for other stock types, and both searches return false on
            // null.
            return PesquisarEstoqueGrade(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque as EstoqueGradeDto, informacaoPesquisa) ||
                   PesquisarEstoqueLoteGrade(ProdutoServicoEmpresa.ProdutoEmpresa.Estoque as EstoqueLoteDto, informacaoPesquisa);
        }

        /// <summary>
        /// Only a grade whose barcode matches case-insensitively and whose own stock is normal is
        /// accepted; the stock view model's grade list is then replaced with that single grade at
        /// quantity 1.
        /// </summary>
        private bool PesquisarEstoqueGrade(EstoqueGradeDto grade, string informacaoPesquisa)
        {
            if (grade.IsNull())
                return false;
            var gradeFiltro = grade.Grades.FirstOrDefault(a => a.CodigoBarras.ToLower().Equals(informacaoPesquisa));
            if (gradeFiltro.IsNotNull() && gradeFiltro.Estoque.IsNormal)
            {
                gradeFiltro.Estoque.Quantidade = 1;
                TipoEstoque.Dto.To<EstoqueGradeDto>().Grades = new List<GradeDto>
                {
                    gradeFiltro
                };
                return true;
            }

            return false;
        }

        private bool PesquisarEstoqueLoteGrade(EstoqueLoteDto lote, string informacaoPesquisa)
        {
            if (lote.IsNull())
                return false;
            // Only lots whose stock is a grade stock are searched; Any stops at the first lot that
            // matches, so the remaining lots are not visited.
            return lote.Lotes.Where(a => a.Estoque.Is<EstoqueGradeDto>()).Select(x => PesquisarEstoqueGrade(x.Estoque as EstoqueGradeDto, informacaoPesquisa)).Any(a => a);
        }

        /// <summary>
        /// True for a non-normal stock outside purchase notes and quotes, and true for any stock
        /// that is exactly EstoqueGradeDto; for example, a grade product on a quote still opens the
        /// stock screen, while a lot stock on a quote does not.
        /// </summary>
        private bool DeveAdicionarInformacaoEstoqueEspecial(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            return (!produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsNormal &&
                    (MovimentacaoDto.Tipo != TipoMovimentacao.NotaCompra &&
                     MovimentacaoDto.Tipo != TipoMovimentacao.Orcamento))
                ||
                    produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.IsExactlyObject<EstoqueGradeDto>();
        }

        /// <summary>
        /// Copies the quantity chosen in the stock view model, or 0 when there is none.
        /// </summary>
        protected void SetarQuantidade()
        {
            Quantidade = TipoEstoque?.Quantidade ?? 0;
        }

        public ICommand PesquisarProdutoServicoCommand { get; }

        public ICommand AdicionarItemCommand { get; }

        public ICommand MudarFocoQuantidadeCommand { get; }

        public ICommand RemoverProdutoServicoCommand { get; }

        /// <summary>
        /// Runtime class name of the concrete subclass, used by PodeImportarKit.
        /// </summary>
        public string Tipo => GetType().Name;

        public virtual bool MostrarPreco => true;

        /// <summary>
        /// The option to replicate the fiscal operation and taxations appears only for ECF,
        /// purchase notes, sale notes, returns and service orders.
        /// </summary>
        public virtual bool MostrarReplicarOperacaoFiscalTributacoes => MovimentacaoDto.Tipo == TipoMovimentacao.Ecf ||
                                                                        MovimentacaoDto.Tipo == TipoMovimentacao.NotaCompra ||
                                                                        MovimentacaoDto.Tipo == TipoMovimentacao.NotaVenda ||
                                                                        MovimentacaoDto.Tipo == TipoMovimentacao.Devolucao ||
                                                                        MovimentacaoDto.Tipo == TipoMovimentacao.OrdemServico;

        public virtual bool MostrarFatorConversao { get; set; }

        public virtual bool MostrarFatorConversaoSaida
        {
            get => GetProperty(() => MostrarFatorConversaoSaida);
            set => SetProperty(() => MostrarFatorConversaoSaida, value);
        }

        public virtual bool MostrarCalculoArea
        {
            get => GetProperty(() => MostrarCalculoArea);
            set => SetProperty(() => MostrarCalculoArea, value);
        }

        public virtual bool MostrarQuantidadeFator
        {
            get => GetProperty(() => MostrarQuantidadeFator);
            set => SetProperty(() => MostrarQuantidadeFator, value);
        }

        /// <summary>
        /// Shows the length/width/depth inputs only when the selected factor calculates square or
        /// cubic metres.
        /// </summary>
        public void AtualizarMostrarCalculoArea() => MostrarCalculoArea = FatoresSaida.PossuiItemSelecionado &&
                                                                          (FatoresSaida.ItemSelecionado.CalculaMetrosQuadrados ||
                                                                           FatoresSaida.ItemSelecionado.CalculaMetrosCubicos);

        public virtual string FatorConversaoRelacaoProdutoFornecedorToText { get; set; } = string.Empty;

        /// <summary>
        /// Shows the factor quantity input for a real factor that does not use the area
        /// calculation; this reads ItemSelecionado, so the list must have a selection.
        /// </summary>
        public void AtualizarMostrarQuantidadeFator() => MostrarQuantidadeFator = !MostrarCalculoArea && FatoresSaida.ItemSelecionado.Descricao != DescricaoSegmentacaoNenhum;

        #region Estoque e Foco

        public bool Combustivel
        {
            get => GetProperty(() => Combustivel);
            set => SetProperty(() => Combustivel, value);
        }

        public bool PodeInformarQuantidade
        {
            get => GetProperty(() => PodeInformarQuantidade);
            set => SetProperty(() => PodeInformarQuantidade, value);
        }

        /// <summary>
        /// Its change action runs MudarFoco, so assigning this moves focus as a side effect.
        /// </summary>
        public bool PodeFocoQuantidade
        {
            get => GetProperty(() => PodeFocoQuantidade);
            set => SetProperty(() => PodeFocoQuantidade, value, MudarFoco);
        }

        /// <summary>
        /// The focus flags are toggled rather than set, so each call changes the value and raises a
        /// notification even when the target is already focused.
        /// </summary>
        private void MudarFoco()
        {
            if (PodeFocoQuantidade)
            {
                MudarFocoQuantidade();
                return;
            }

            FocoDescricaoItem = !FocoDescricaoItem;
        }

        public bool FocoQuantidade
        {
            get => GetProperty(() => FocoQuantidade);
            set => SetProperty(() => FocoQuantidade, value);
        }

        public bool FocoDescricaoItem
        {
            get => GetProperty(() => FocoDescricaoItem);
            set => SetProperty(() => FocoDescricaoItem, value);
        }

        public bool PodeAlterarPreco
        {
            get => GetProperty(() => PodeAlterarPreco);
            set => SetProperty(() => PodeAlterarPreco, value);
        }

        private void MudarFocoQuantidade()
        {
            FocoQuantidade = !FocoQuantidade;
        }

        #endregion Estoque e Foco

        /// <summary>
        /// Kit import is hidden for the InclusaoItemFatorConversaoViewModel subclass and needs the
        /// Gerencial, Administrador or AdministradorIndustria function rights.
        /// </summary>
        public bool PodeImportarKit => Tipo != nameof(InclusaoItemFatorConversaoViewModel) &&
                                       DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));

        /// <summary>
        /// Called after every Quantidade assignment, including the resets made in this class.
        /// </summary>
        protected abstract void ValidarQuantidade();

        /// <summary>
        /// Returning false makes CallbackProdutoServico discard the product and reset the panel.
        /// </summary>
        protected abstract bool ValidarQuantidadeCallbackProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresaDto);

        /// <summary>
        /// Must assign TipoEstoque; CallbackProdutoServico uses it immediately afterwards.
        /// </summary>
        protected abstract void CriarTipoEstoque();
    }
}
