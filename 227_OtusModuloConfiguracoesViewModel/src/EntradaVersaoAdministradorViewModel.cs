/*
 * Extends the managerial entry-version configuration view model with administrator-level settings:
 * default operation natures for entry and purchase, a default account, a default freight mode and
 * the quotation settings. ProjectedAsViewModel reads the Entrada section of the ConfiguracaoDto,
 * wraps each value in an editable view model and then runs the base projection. AtualizarDto makes
 * the reverse trip, copying each wrapper's value into a ConfiguracaoDto before delegating to the
 * base. List selections are saved as the chosen item's Descricao text and matched back by that
 * text on load. AtualizarDto reads wrappers that ProjectedAsViewModel assigns, so it must run
 * after that projection.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using System.Linq;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// Adds the administrator-only fields on top of the inherited managerial entry settings.
    /// </summary>
    public class EntradaVersaoAdministradorViewModel : EntradaVersaoGerencialViewModel
    {
        /// <summary>
        /// Only forwards the dto to the base; this class builds none of its own wrappers here.
        /// </summary>
        public EntradaVersaoAdministradorViewModel(ConfiguracaoDto dto) : base(dto)
        { }

        #region [ PROPRIEDADES DE OPÇÕES ]

        /// <summary>
        /// Holds only the operation natures flagged IsEntrada, with the saved default positioned as
        /// the current item.
        /// </summary>
        public Lista<MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao.NaturezaOperacaoDto> OpcoesNaturezasOperacaoPadraoEntrada
        {
            get { return GetProperty(() => OpcoesNaturezasOperacaoPadraoEntrada); }
            set { SetProperty(() => OpcoesNaturezasOperacaoPadraoEntrada, value); }
        }

        /// <summary>
        /// Holds only the operation natures flagged IsCompra; a nature with both flags shows up in
        /// both lists.
        /// </summary>
        public Lista<MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao.NaturezaOperacaoDto> OpcoesNaturezasOperacaoPadraoCompra
        {
            get { return GetProperty(() => OpcoesNaturezasOperacaoPadraoCompra); }
            set { SetProperty(() => OpcoesNaturezasOperacaoPadraoCompra, value); }
        }

        #endregion

        #region [ PROPRIEDADES ]

        /// <summary>
        /// Unlike the nature lists, it holds every account from Dto.OpcoesContas with no filter.
        /// </summary>
        public Lista<ContaDto> OpcoesContasPadrao
        {
            get { return GetProperty(() => OpcoesContasPadrao); }
            set { SetProperty(() => OpcoesContasPadrao, value); }
        }

        public ComboBoxViewModel ModalidadeFretePadrao
        {
            get { return GetProperty(() => ModalidadeFretePadrao); }
            set { SetProperty(() => ModalidadeFretePadrao, value); }
        }

        #region [ CONFIGURAÇÕES DE COTAÇÃO ]

		/// <summary>
		/// Forces the quotation section to be visible for this configuration level, whatever the
		/// base returns.
		/// </summary>
		public override bool VisualizarCotacao { get { return true; } }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaMovimentacaoCotacao
        {
            get { return GetProperty(() => SequenciaMovimentacaoCotacao); }
            set { SetProperty(() => SequenciaMovimentacaoCotacao, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto> ModeloEmailCotacao
        {
            get { return GetProperty(() => ModeloEmailCotacao); }
            set { SetProperty(() => ModeloEmailCotacao, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto> ModeloMensagemCotacao
        {
            get { return GetProperty(() => ModeloMensagemCotacao); }
            set { SetProperty(() => ModeloMensagemCotacao, value); }
        }

        /// <summary>
        /// Integer wrapper created with the bounds 1 and 7 next to the stored day count.
        /// </summary>
        public InteiroIntervaloViewModel DiasValidadePadraoCotacao
        {
            get { return GetProperty(() => DiasValidadePadraoCotacao); }
            set { SetProperty(() => DiasValidadePadraoCotacao, value); }
        }

        public BoleanoViewModel ConsiderarFreteNaApuracaoCotacao
        {
            get { return GetProperty(() => ConsiderarFreteNaApuracaoCotacao); }
            set { SetProperty(() => ConsiderarFreteNaApuracaoCotacao, value); }
        }

        public BoleanoViewModel ConsiderarOutrosCustosNaApuracaoCotacao
        {
            get { return GetProperty(() => ConsiderarOutrosCustosNaApuracaoCotacao); }
            set { SetProperty(() => ConsiderarOutrosCustosNaApuracaoCotacao, value); }
        }

        public BoleanoViewModel ConsiderarPrazoPagamentoNaApuracaoCotacao
        {
            get { return GetProperty(() => ConsiderarPrazoPagamentoNaApuracaoCotacao); }
            set { SetProperty(() => ConsiderarPrazoPagamentoNaApuracaoCotacao, value); }
        }

        /// <summary>
        /// Decimal wrappers for the monthly interest rate and the tie tolerance percentage, copied
        /// to and from the dto unchanged.
        /// </summary>
        public DecimalViewModel TaxaJurosMensalApuracaoCotacao
        {
            get { return GetProperty(() => TaxaJurosMensalApuracaoCotacao); }
            set { SetProperty(() => TaxaJurosMensalApuracaoCotacao, value); }
        }

        public DecimalViewModel PercentualToleranciaEmpateCotacao
        {
            get { return GetProperty(() => PercentualToleranciaEmpateCotacao); }
            set { SetProperty(() => PercentualToleranciaEmpateCotacao, value); }
        }

        /// <summary>
        /// The first, second and third tie-break criteria each have their own combo box, so each
        /// one is saved separately.
        /// </summary>
        public ComboBoxViewModel PrimeiroCriterioDesempateCotacao
        {
            get { return GetProperty(() => PrimeiroCriterioDesempateCotacao); }
            set { SetProperty(() => PrimeiroCriterioDesempateCotacao, value); }
        }

        public ComboBoxViewModel SegundoCriterioDesempateCotacao
        {
            get { return GetProperty(() => SegundoCriterioDesempateCotacao); }
            set { SetProperty(() => SegundoCriterioDesempateCotacao, value); }
        }

        public ComboBoxViewModel TerceiroCriterioDesempateCotacao
        {
            get { return GetProperty(() => TerceiroCriterioDesempateCotacao); }
            set { SetProperty(() => TerceiroCriterioDesempateCotacao, value); }
        }

        #endregion

        #endregion

        #region [ TRANSFORMAÇÃO PARA VIEWMODEL/DTO ]

        /// <summary>
        /// Builds every wrapper from the current Dto and then runs the base projection, so the base
        /// sees this class's properties already assigned.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            OpcoesNaturezasOperacaoPadraoEntrada = new Lista<MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao.NaturezaOperacaoDto>();
            // Lista is created empty and then filled with the filtered natures, so each projection
            // replaces the options the previous one loaded.
            OpcoesNaturezasOperacaoPadraoEntrada.Adicionar(Dto.OpcoesNaturezaOperacao.Where(x => x.IsEntrada));
            // A saved description selects the item whose Descricao equals it under case-sensitive
            // string comparison; for example, a saved "Compra" does not match "compra". An empty
            // or null saved value falls back to the first item.
            if (!string.IsNullOrEmpty(Dto.Entrada.NaturezaOperacaoPadraoEntrada.Valor))
                OpcoesNaturezasOperacaoPadraoEntrada.Posicionar(x => x.Descricao.Equals(Dto.Entrada.NaturezaOperacaoPadraoEntrada.Valor));
            else OpcoesNaturezasOperacaoPadraoEntrada.PosicionarNoPrimeiro();

            OpcoesNaturezasOperacaoPadraoCompra = new Lista<MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao.NaturezaOperacaoDto>();
            // Same positioning rule as the entry list, using the purchase filter and the saved
            // purchase default.
            OpcoesNaturezasOperacaoPadraoCompra.Adicionar(Dto.OpcoesNaturezaOperacao.Where(x => x.IsCompra));
            if (!string.IsNullOrEmpty(Dto.Entrada.NaturezaOperacaoPadraoCompra.Valor))
                OpcoesNaturezasOperacaoPadraoCompra.Posicionar(x => x.Descricao.Equals(Dto.Entrada.NaturezaOperacaoPadraoCompra.Valor));
            else OpcoesNaturezasOperacaoPadraoCompra.PosicionarNoPrimeiro();

            // The freight mode combo takes the stored dto directly; AtualizarDto later reads back
            // its Dto property.
            ModalidadeFretePadrao = new ComboBoxViewModel(Dto.Entrada.ModalidadeFretePadrao);

            OpcoesContasPadrao = new Lista<ContaDto>();
            // Account selection follows the same pattern: a saved description selects a match, and
            // an empty one selects the first account.
            OpcoesContasPadrao.Adicionar(Dto.OpcoesContas);
            if (!string.IsNullOrEmpty(Dto.Entrada.ContaPadrao.Valor))
                OpcoesContasPadrao.Posicionar(x => x.Descricao.Equals(Dto.Entrada.ContaPadrao.Valor));
            else OpcoesContasPadrao.PosicionarNoPrimeiro();

            #region [ CONFIGURAÇÕES DE COTAÇÃO ]

            // The selection wrapper holds the stored sequence together with the name of the list
            // view it opens to choose one.
            SequenciaMovimentacaoCotacao = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto>(Dto.Entrada.SequenciaMovimentacaoCotacao, "SequenciaMovimentacaoListaView");
            // Passes SomenteSaida under the key "SequenciaMovimentacao" as a parameter of the
            // selection command, after the wrapper is built and before any selection runs.
            SequenciaMovimentacaoCotacao.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", MelriRa.Infrastructure.Crosscutting.Enum.TipoSequenciaMovimentacao.SomenteSaida);

            // The email and WhatsApp message templates use the same selection wrapper, each naming
            // its own list view.
            ModeloEmailCotacao = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>(Dto.Entrada.ModeloEmailCotacao, "EmailModeloListaView");
            ModeloMensagemCotacao = new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>(Dto.Entrada.ModeloMensagemCotacao, "MensagemWhatsappModeloListaView");
            DiasValidadePadraoCotacao = new InteiroIntervaloViewModel(Dto.Entrada.DiasValidadePadraoCotacao, 1, 7);
            // Each boolean flag for the quotation calculation gets its own wrapper, built from the
            // matching Entrada field.
            ConsiderarFreteNaApuracaoCotacao = new BoleanoViewModel(Dto.Entrada.ConsiderarFreteNaApuracaoCotacao);
            ConsiderarOutrosCustosNaApuracaoCotacao = new BoleanoViewModel(Dto.Entrada.ConsiderarOutrosCustosNaApuracaoCotacao);
            ConsiderarPrazoPagamentoNaApuracaoCotacao = new BoleanoViewModel(Dto.Entrada.ConsiderarPrazoPagamentoNaApuracaoCotacao);
            TaxaJurosMensalApuracaoCotacao = new DecimalViewModel(Dto.Entrada.TaxaJurosMensalApuracaoCotacao);
            PercentualToleranciaEmpateCotacao = new DecimalViewModel(Dto.Entrada.PercentualToleranciaEmpateCotacao);
            PrimeiroCriterioDesempateCotacao = new ComboBoxViewModel(Dto.Entrada.PrimeiroCriterioDesempateCotacao);
            SegundoCriterioDesempateCotacao = new ComboBoxViewModel(Dto.Entrada.SegundoCriterioDesempateCotacao);
            TerceiroCriterioDesempateCotacao = new ComboBoxViewModel(Dto.Entrada.TerceiroCriterioDesempateCotacao);

            #endregion

            // Called last so the base projection runs after every administrator field exists.
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Writes the edited values back into the Entrada section of the given dto, then lets the
        /// base write its own fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracaoDto = dto as ConfiguracaoDto;
            // If dto is null or not a ConfiguracaoDto, the method returns before
            // base.AtualizarDto, so no field at any level is written.
            if (HelperObject.IsNull(configuracaoDto)) return;

            // Each list selection is stored as a new TextoDto holding the selected item's
            // Descricao, the same text ProjectedAsViewModel matches on at load.
            configuracaoDto.Entrada.NaturezaOperacaoPadraoEntrada = new TextoDto() { Valor = OpcoesNaturezasOperacaoPadraoEntrada.ItemSelecionado.Descricao };
            configuracaoDto.Entrada.NaturezaOperacaoPadraoCompra = new TextoDto() { Valor = OpcoesNaturezasOperacaoPadraoCompra.ItemSelecionado.Descricao };
            // Wrapper-backed fields are written as each wrapper's current Dto, not rebuilt from
            // the options.
            configuracaoDto.Entrada.ModalidadeFretePadrao = ModalidadeFretePadrao.Dto;
            configuracaoDto.Entrada.ContaPadrao = new TextoDto() { Valor = OpcoesContasPadrao.ItemSelecionado.Descricao };

            #region [ CONFIGURAÇÕES DE COTAÇÃO ]

            // Quotation fields are written back one-to-one, matching the order in which
            // ProjectedAsViewModel read them.
            configuracaoDto.Entrada.SequenciaMovimentacaoCotacao = SequenciaMovimentacaoCotacao.Dto;
            configuracaoDto.Entrada.ModeloEmailCotacao = ModeloEmailCotacao.Dto;
            configuracaoDto.Entrada.ModeloMensagemCotacao = ModeloMensagemCotacao.Dto;
            configuracaoDto.Entrada.DiasValidadePadraoCotacao = DiasValidadePadraoCotacao.Dto;
            configuracaoDto.Entrada.ConsiderarFreteNaApuracaoCotacao = ConsiderarFreteNaApuracaoCotacao.Dto;
            configuracaoDto.Entrada.ConsiderarOutrosCustosNaApuracaoCotacao = ConsiderarOutrosCustosNaApuracaoCotacao.Dto;
            configuracaoDto.Entrada.ConsiderarPrazoPagamentoNaApuracaoCotacao = ConsiderarPrazoPagamentoNaApuracaoCotacao.Dto;
            configuracaoDto.Entrada.TaxaJurosMensalApuracaoCotacao = TaxaJurosMensalApuracaoCotacao.Dto;
            configuracaoDto.Entrada.PercentualToleranciaEmpateCotacao = PercentualToleranciaEmpateCotacao.Dto;
            configuracaoDto.Entrada.PrimeiroCriterioDesempateCotacao = PrimeiroCriterioDesempateCotacao.Dto;
            configuracaoDto.Entrada.SegundoCriterioDesempateCotacao = SegundoCriterioDesempateCotacao.Dto;
            configuracaoDto.Entrada.TerceiroCriterioDesempateCotacao = TerceiroCriterioDesempateCotacao.Dto;

            #endregion

            // Runs after this class's fields are set; dto is passed by ref, so the base works on
            // the same reference the caller supplied.
            base.AtualizarDto(ref dto);
        }

        #endregion
    }
}
