/*
 * Edits the additional data of a single ItemDto: ProjectedAsViewModel copies the DTO's fields into
 * change-notifying properties and builds three selection lists (relevant-scale indicators,
 * referenced movement types and segmentations), and AtualizarDto copies the edited values back
 * into a DTO. The selected scale indicator is also kept in a static property so that the static
 * validator of CodigoBeneficioFiscalUf can read it, and that value is shared by every instance.
 * Dispose uses the segmentation list and the subscription created in ProjectedAsViewModel, so
 * projection has to run before disposal.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Interface.Services.Cadastros.Segmentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Adapters.Itens;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Segmentacao;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Adicionais {
    public class DadosAdicionaisViewModel : ViewModelDtoBase<ItemDto> {
        /// <summary>
        /// Holds the subscription to selection changes on TiposMovimentacao, created in
        /// ProjectedAsViewModel and released in Dispose.
        /// </summary>
        private IDisposable _disposable;

        public DadosAdicionaisViewModel(ItemDto dto) : base(dto) {
        }

        public string Observacao {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public string ObservacaoDigitada {
            get { return GetProperty(() => ObservacaoDigitada); }
            set { SetProperty(() => ObservacaoDigitada, value); }
        }

        public string NumeroPedidoCompra {
            get { return GetProperty(() => NumeroPedidoCompra); }
            set { SetProperty(() => NumeroPedidoCompra, value); }
        }

        public string NumeroItemPedidoCompra {
            get { return GetProperty(() => NumeroItemPedidoCompra); }
            set { SetProperty(() => NumeroItemPedidoCompra, value);}
        }

        /// <summary>
        /// Plain auto-property, so setting it raises no property-change notification, unlike the
        /// GetProperty/SetProperty members.
        /// </summary>
        public LocalizacaoDto Localizacao{ get; set; }

        /// <summary>
        /// The attribute routes validation to the static ValidarCodigoBeneficioFiscalUf below, so
        /// whether this field is required depends on the currently selected scale indicator.
        /// </summary>
        [CustomValidation(typeof(DadosAdicionaisViewModel), "ValidarCodigoBeneficioFiscalUf", ErrorMessage = "O campo 'Código do benefício fiscal' é obrigatório.")]
        public string CodigoBeneficioFiscalUf {
            get { return GetProperty(() => CodigoBeneficioFiscalUf); }
            set { SetProperty(() => CodigoBeneficioFiscalUf, value); }
        }

        /// <summary>
        /// Any value passes when no indicator is selected or its Codigo is 0. Otherwise the value
        /// must be a non-empty string of exactly 8 or 10 characters: with indicator code 1,
        /// "12345678" passes while "123456789" (9 characters) fails. The failure carries an empty
        /// message, which leaves the text to the attribute's ErrorMessage.
        /// </summary>
        public static ValidationResult ValidarCodigoBeneficioFiscalUf(object value, ValidationContext context) {
            if (HelperObject.IsNull(IndicadorEscalaRelevante) || IndicadorEscalaRelevante.Codigo == 0) {
                return ValidationResult.Success;
            }
            if (HelperObject.IsNotNull(value) && !string.IsNullOrEmpty(value as string) && (value.ToString().Length == 8 || value.ToString().Length == 10)) {
                return ValidationResult.Success;
            }
            return new ValidationResult(string.Empty);
        }

        public Lista<CodigoDescricaoDto> IndicadoresEscalaRelevante {
            get { return GetProperty(() => IndicadoresEscalaRelevante); }
            set { SetProperty(() => IndicadoresEscalaRelevante, value); }
        } 

        /// <summary>
        /// Static because the validator is static and cannot reach an instance. It is written on
        /// projection and on every indicator selection change, so the last instance to write it
        /// decides validation for all instances.
        /// </summary>
        public static CodigoDescricaoDto IndicadorEscalaRelevante { get; set; }

        public string CnpjFabricante {
            get { return GetProperty(() => CnpjFabricante); }
            set { SetProperty(() => CnpjFabricante, value); }
        }

        public string CodigoBeneficioFiscalCreditoPresumido {
            get { return GetProperty(() => CodigoBeneficioFiscalCreditoPresumido); }
            set { SetProperty(() => CodigoBeneficioFiscalCreditoPresumido, value); }
        }

        public decimal PercentualCreditoPresumido {
            get { return GetProperty(() => PercentualCreditoPresumido); }
            set { SetProperty(() => PercentualCreditoPresumido, value); }
        }

        public decimal ValorCreditoPresumido {
            get { return GetProperty(() => ValorCreditoPresumido); }
            set { SetProperty(() => ValorCreditoPresumido, value); }
        }

        public decimal ValorStIncidirCusto {
            get { return GetProperty(() => ValorStIncidirCusto); }
            set { SetProperty(() => ValorStIncidirCusto, value); }
        }

        public decimal ValorPisCofinsStIncidirTotal
        {
            get { return GetProperty(() => ValorPisCofinsStIncidirTotal); }
            set { SetProperty(() => ValorPisCofinsStIncidirTotal, value); }
        }

        public string ChaveAcessoDfeReferenciado
        {
            get { return GetProperty(() => ChaveAcessoDfeReferenciado); }
            set { SetProperty(() => ChaveAcessoDfeReferenciado, value); }
        }

        public int NumeroItemDfeReferenciado
        {
            get { return GetProperty(() => NumeroItemDfeReferenciado); }
            set { SetProperty(() => NumeroItemDfeReferenciado, value); }
        }

        public Lista<ItemTipoMovimentacaoReferenciada> TiposMovimentacao { get; set; }

        /// <summary>
        /// A new parameter is built on every read. It passes the selected movement type's ListaView
        /// as the view to open, or an empty string when nothing is selected. Picking a movement
        /// copies its ChaveAcesso into ChaveAcessoDfeReferenciado. Only the four listed movement
        /// types with Situacao code 2 are accepted; any other choice shows the given message.
        /// </summary>
        public ISelecaoCommandParameter NFeCommandParameter {
            get {
                return new SelecaoValidacaoCommandParameter<MovimentacaoBaseDto>(TiposMovimentacao?.ItemSelecionado?.ListaView.ToStringEmptyWhenNull(),
                                                                                 nfse => {
                                                                                     ChaveAcessoDfeReferenciado = nfse.ChaveAcesso;
                                                                                 },
                                                                                 new ValidateParameter<MovimentacaoBaseDto>(
                                                                                    x => (x.Tipo == TipoMovimentacao.PedidoVendaProduto || x.Tipo == TipoMovimentacao.PedidoVendaCombustivel || x.Tipo == TipoMovimentacao.NotaFiscalVendaConsumidor || x.Tipo == TipoMovimentacao.PDV) && x.Situacao.Codigo.Equals(2),
                                                                                    "Informe uma Nota Fiscal concluída!",
                                                                                    System.Windows.HorizontalAlignment.Center));
            }
        }

        /// <summary>
        /// Each read creates a fresh empty SegmentacaoDto wrapped in a SegmentacaoViewModel and
        /// passed to the form as a parameter. When the form returns a segmentation, the cache is
        /// invalidated, the new entry is appended and it becomes the selected item, matched by Id.
        /// </summary>
        public ISelecaoCommandParameter AdicionarSegmentacaoCommand {
            get {
                var segmentacao = new SegmentacaoDto();
                var segmentacaoCommandParameter = new SelecaoCommandParameter<SegmentacaoDto>(nameof(Base.Views.Itens.Adicionais.SegmentacaoFichaView), n => {
                    SegmentacaoCache.Invalidar();
                    Segmentacoes.Adicionar(n);
                    Segmentacoes.Posicionar(x => x.Id.Equals(n.Id));
                },  visualizacaoSomente: true);
                segmentacaoCommandParameter.AdicionarParametro("SegmentacaoViewModel", new SegmentacaoViewModel(segmentacao));
                return segmentacaoCommandParameter;
            }
        }

        public Lista<SegmentacaoDto> Segmentacoes {
            get { return GetProperty(() => Segmentacoes); }
            set { SetProperty(() => Segmentacoes, value); }
        }

        /// <summary>
        /// True only for ItemOrcamento items when the system configuration flag for item
        /// segmentation is also on.
        /// </summary>
        public bool MostrarSegmentacao {
            get {
                return Dto.TipoMovimentacao == TipoMovimentacao.ItemOrcamento && Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.UtilizarFuncionalidadeSegmentacaoItensOrcamento.Valor;
            }
        }

        /// <summary>
        /// The null-conditional chain yields null when there is no list, no selection or no
        /// description, and that case returns false. Otherwise the result is true unless the
        /// description is exactly "Nenhum", since Equals is case-sensitive.
        /// </summary>
        public bool MostrarAvisoSegmentacao {
            get {
                bool? resultado = !Segmentacoes?.ItemSelecionado?.Descricao?.Equals("Nenhum");
                if (!resultado.HasValue) return false;
                return resultado.GetValueOrDefault();
            }
        }

        public override void ProjectedAsViewModel() {
            Observacao = Dto.Observacao;
            ObservacaoDigitada = Dto.ObservacaoDigitada;
            NumeroPedidoCompra = Dto.NumeroPedidoCompra;
            NumeroItemPedidoCompra = Dto.NumeroItemPedidoCompra;
            Localizacao = Dto.Localizacao;
            CodigoBeneficioFiscalUf = Dto.CodigoBeneficioFiscalUf;
            CnpjFabricante = Dto.CnpjFabricante;
            CodigoBeneficioFiscalCreditoPresumido = Dto.CodigoBeneficioFiscalCreditoPresumido;
            ValorCreditoPresumido = Dto.ValorCreditoPresumido;
            PercentualCreditoPresumido = Dto.PercentualCreditoPresumido;
            ChaveAcessoDfeReferenciado = Dto.ChaveAcessoDfeReferenciado;
            NumeroItemDfeReferenciado = Dto.NumeroItemDfeReferenciado;
            IndicadoresEscalaRelevante = new Lista<CodigoDescricaoDto>();
            // The list is filled from the static indicator data, positioned on the DTO's indicator
            // code, and the selection is mirrored into the static property used by validation.
            IndicadoresEscalaRelevante.Adicionar(MelriRa.Application.Core.Projections.AuxiliaresProjection.CodigoDescricaoProjection.ProjectedAsCollectionDto(MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante.IndicadoresEscalaRelevante.Dados));
            IndicadoresEscalaRelevante.Posicionar(x => x.Codigo == Dto.IndicadorEscalaRelevante.Codigo);
            IndicadorEscalaRelevante = IndicadoresEscalaRelevante.ItemSelecionado;
            // On each indicator change the static value is updated and CodigoBeneficioFiscalUf is
            // re-announced, so the UI revalidates it against the new indicator.
            IndicadoresEscalaRelevante.WhenAlterouItemSelecionado.Subscribe(x => {
                IndicadorEscalaRelevante = x;
                RaisePropertyChanged(() => CodigoBeneficioFiscalUf);
            });
            ValorStIncidirCusto = Dto.ValorStIncidirCusto;
            ValorPisCofinsStIncidirTotal = Dto.ValorPisCofinsStIncidirTotal;
            TiposMovimentacao = new Lista<ItemTipoMovimentacaoReferenciada>();
            TiposMovimentacao.Adicionar(new ItemTipoMovimentacaoReferenciada[] { new Entrada(), new Saida() });
            // The predicate matches both entries added on the line above.
            TiposMovimentacao.Posicionar(x => x is Saida || x is Entrada);
            RaisePropertiesChanged(() => TiposMovimentacao, () => NFeCommandParameter);
            // NFeCommandParameter depends on the selected movement type, so it is re-announced on
            // every selection change.
            _disposable = TiposMovimentacao.WhenAlterouItemSelecionado.Subscribe(x => RaisePropertyChanged(() => NFeCommandParameter));

            Segmentacoes = new Lista<SegmentacaoDto>();
            // The item's own segmentation is appended if the cache lacks it, so the Posicionar
            // call after this can find and select it.
            Segmentacoes.Adicionar(SegmentacaoCache.Obter());
            GarantirSegmentacaoDoItemNaLista();
            Segmentacoes.Posicionar(x => x.Id.Equals(Dto.Segmentacao.Id));
            // The handler is attached only after the initial positioning, so that positioning
            // cannot reach it.
            Segmentacoes.AlterouItemSelecionadoEvent += SegmentacoesOnAlterouItemSelecionadoEvent;
        }

        /// <summary>
        /// Nothing is added when the item carries the SegmentacaoDtoNull placeholder or when an
        /// entry with the same Id is already listed; this prevents duplicates.
        /// </summary>
        private void GarantirSegmentacaoDoItemNaLista() {
            if (HelperObject.Is<SegmentacaoDtoNull>(Dto.Segmentacao)) {
                return;
            }
            if (Segmentacoes.Existe(x => x.Id.Equals(Dto.Segmentacao.Id))) {
                return;
            }
            Segmentacoes.Adicionar(Dto.Segmentacao);
        }

        /// <summary>
        /// Unlike the other fields, which wait for AtualizarDto, the selected segmentation is
        /// written into Dto at once. MostrarAvisoSegmentacao is re-announced because it is derived
        /// from this selection.
        /// </summary>
        private void SegmentacoesOnAlterouItemSelecionadoEvent(object sender, SegmentacaoDto segmentacao) {
            Dto.Segmentacao = segmentacao;
            RaisePropertyChanged(() => Segmentacoes);
            RaisePropertyChanged(() => MostrarAvisoSegmentacao);
        }

        /// <summary>
        /// Returns without changes when the argument is not an ItemDto. A null
        /// NumeroItemPedidoCompra is stored as an empty string, and the indicator is taken from the
        /// list's selection rather than from the static property.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto) {
            var itemDto = dto as ItemDto;
            if (HelperObject.IsNull(itemDto)) return;
            itemDto.Observacao = Observacao;
            itemDto.ObservacaoDigitada = ObservacaoDigitada;
            itemDto.NumeroPedidoCompra = NumeroPedidoCompra;
            itemDto.Localizacao = Localizacao;
            itemDto.NumeroItemPedidoCompra = NumeroItemPedidoCompra.ToStringEmptyWhenNull();
            itemDto.CodigoBeneficioFiscalUf = CodigoBeneficioFiscalUf;
            itemDto.IndicadorEscalaRelevante = IndicadoresEscalaRelevante.ItemSelecionado;
            itemDto.CnpjFabricante = CnpjFabricante;
            itemDto.CodigoBeneficioFiscalCreditoPresumido = CodigoBeneficioFiscalCreditoPresumido;
            itemDto.PercentualCreditoPresumido = PercentualCreditoPresumido;
            itemDto.ValorCreditoPresumido = ValorCreditoPresumido;
            // There is no property for this field, so the value held in Dto is passed through
            // unchanged.
            itemDto.NumeroControleFichaConteudoImportacao = Dto.NumeroControleFichaConteudoImportacao;
            itemDto.ValorStIncidirCusto = ValorStIncidirCusto;
            itemDto.ValorPisCofinsStIncidirTotal = ValorPisCofinsStIncidirTotal;
            itemDto.ChaveAcessoDfeReferenciado = ChaveAcessoDfeReferenciado;
            itemDto.NumeroItemDfeReferenciado = NumeroItemDfeReferenciado;
            itemDto.Segmentacao = Segmentacoes.ItemSelecionado;
        }

        /// <summary>
        /// Only Observacao is refreshed from the given item; every other property keeps its edited
        /// value.
        /// </summary>
        public void Totalizar(ItemDto itemDto) {
            Observacao = itemDto.Observacao;
        }

        /// <summary>
        /// The event handler is detached before the list is disposed, and the stored subscription
        /// is disposed before base.Dispose runs. Each of these relies on ProjectedAsViewModel
        /// having created them.
        /// </summary>
        public override void Dispose() {
            Segmentacoes.AlterouItemSelecionadoEvent -= SegmentacoesOnAlterouItemSelecionadoEvent;
            Segmentacoes.Dispose();
            _disposable.Dispose();
            _disposable = null;
            base.Dispose();
        }
    }
}
