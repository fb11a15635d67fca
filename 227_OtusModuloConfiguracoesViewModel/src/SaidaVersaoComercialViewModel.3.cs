/*
 * Declares part of the settings view model over ConfiguracaoDto for the outgoing-sales section:
 * CT-e defaults, cashback thresholds, printing and e-mail options, point-of-sale accounting and
 * WhatsApp message templates. Each setting is exposed as its own child view model (text, boolean,
 * decimal, integer, selection or list), which screen bindings read and write through these
 * properties. Most properties store their value through the base class's GetProperty and
 * SetProperty, identified by a lambda naming the property. Three of them, PlanoContaPontoDeVenda,
 * CentroCustoPontoDeVenda and DepartamentoVenda, are plain auto-properties with a protected setter
 * instead. The accessors add no validation, defaulting or cross-field logic of their own.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public partial class SaidaVersaoComercialViewModel : ViewModelDtoBase<ConfiguracaoDto>
    {
        /// <summary>
        /// The getter and setter must pass a lambda naming this same property, because the base
        /// class keys the stored value by it; copying the pattern with a mismatched name would make
        /// reads and writes touch different slots.
        /// </summary>
        public TextoViewModel NaturezaOperacaoPadraoCteOperacaoInterna
        {
            get { return GetProperty(() => NaturezaOperacaoPadraoCteOperacaoInterna); }
            set { SetProperty(() => NaturezaOperacaoPadraoCteOperacaoInterna, value); }
        }

        /// <summary>
        /// The only selection in this section built on SelecaoCallBackViewModel, over
        /// OperacaoFiscalDto. The WhatsApp template pickers below use the plain SelecaoViewModel
        /// instead.
        /// </summary>
        public SelecaoCallBackViewModel<OperacaoFiscalDto> CfopPadraoCteOperacaoInterestadual
        {
            get { return GetProperty(() => CfopPadraoCteOperacaoInterestadual); }
            set { SetProperty(() => CfopPadraoCteOperacaoInterestadual, value); }
        }

        public TextoViewModel NaturezaOperacaoPadraoCteOperacaoInterestadual
        {
            get { return GetProperty(() => NaturezaOperacaoPadraoCteOperacaoInterestadual); }
            set { SetProperty(() => NaturezaOperacaoPadraoCteOperacaoInterestadual, value); }
        }

        public TextoViewModel TermoAutorizacaoFretamentoPadraoCte
        {
            get { return GetProperty(() => TermoAutorizacaoFretamentoPadraoCte); }
            set { SetProperty(() => TermoAutorizacaoFretamentoPadraoCte, value); }
        }

        public TextoViewModel NumeroRegistroEstadualPadraoCte
        {
            get { return GetProperty(() => NumeroRegistroEstadualPadraoCte); }
            set { SetProperty(() => NumeroRegistroEstadualPadraoCte, value); }
        }

        /// <summary>
        /// Replacing the whole Lista goes through SetProperty. Adding or removing items inside the
        /// existing instance does not pass through this setter.
        /// </summary>
        public Lista<ContaDto> OpcoesContasPadraoCte
        {
            get { return GetProperty(() => OpcoesContasPadraoCte); }
            set { SetProperty(() => OpcoesContasPadraoCte, value); }
        }

        /// <summary>
        /// Works like OpcoesContasPadraoCte but holds EspeciePagamentoDto entries. The two option
        /// lists are independent properties, and neither setter touches the other.
        /// </summary>
        public Lista<EspeciePagamentoDto> OpcoesEspeciesPadraoCte
        {
            get { return GetProperty(() => OpcoesEspeciesPadraoCte); }
            set { SetProperty(() => OpcoesEspeciesPadraoCte, value); }
        }

        /// <summary>
        /// A dedicated view model type rather than a generic text, boolean or selection wrapper, so
        /// its choices and rules sit inside PafModoFuncionamentoViewModel.
        /// </summary>
        public PafModoFuncionamentoViewModel PafModoFuncionamento
        {
            get { return GetProperty(() => PafModoFuncionamento); }
            set { SetProperty(() => PafModoFuncionamento, value); }
        }

        /// <summary>
        /// A flag paired by name with ValorEstipuladoSolicitarCashbackDocumentoFiscal. The two are
        /// separate properties, and neither setter reads or changes the other.
        /// </summary>
        public BoleanoViewModel SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal
        {
            get { return GetProperty(() => SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal); }
            set { SetProperty(() => SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal, value); }
        }

        /// <summary>
        /// The threshold amount for the flag above, held in the untitled decimal wrapper. Nothing
        /// here rejects negative values or blanks it when the flag is off.
        /// </summary>
        public DecimalSemTituloViewModel ValorEstipuladoSolicitarCashbackDocumentoFiscal
        {
            get { return GetProperty(() => ValorEstipuladoSolicitarCashbackDocumentoFiscal); }
            set { SetProperty(() => ValorEstipuladoSolicitarCashbackDocumentoFiscal, value); }
        }

        /// <summary>
        /// The NF-e counterpart of the document-fiscal pair above. It is configured separately, so
        /// the two thresholds may differ.
        /// </summary>
        public BoleanoViewModel SolicitarUtilizarCashbackAcimaValorEstipuladoNfe
        {
            get { return GetProperty(() => SolicitarUtilizarCashbackAcimaValorEstipuladoNfe); }
            set { SetProperty(() => SolicitarUtilizarCashbackAcimaValorEstipuladoNfe, value); }
        }

        /// <summary>
        /// The NF-e threshold amount. Like the other thresholds, this accessor applies no range
        /// check.
        /// </summary>
        public DecimalSemTituloViewModel ValorEstipuladoSolicitarCashbackNfe
        {
            get { return GetProperty(() => ValorEstipuladoSolicitarCashbackNfe); }
            set { SetProperty(() => ValorEstipuladoSolicitarCashbackNfe, value); }
        }

        /// <summary>
        /// Its protected setter does not call SetProperty, so assigning a new instance bypasses the
        /// base-class storage that the surrounding properties use. Only this class or a subclass
        /// can replace it.
        /// </summary>
        public PlanoContaPontoDeVendaViewModel PlanoContaPontoDeVenda { get; protected set; }

        /// <summary>
        /// Follows the same auto-property pattern as PlanoContaPontoDeVenda, settable only from
        /// this class or a derived one.
        /// </summary>
        public CentroCustoPontoDeVendaViewModel CentroCustoPontoDeVenda { get; protected set; }

        public BoleanoViewModel SolicitarVendedorAoLancarMovimentacaoSaida
        {
            get { return GetProperty(() => SolicitarVendedorAoLancarMovimentacaoSaida); }
            set { SetProperty(() => SolicitarVendedorAoLancarMovimentacaoSaida, value); }
        }

        public BoleanoViewModel ImprimirItensVendidosFechamentoTurno
        {
            get { return GetProperty(() => ImprimirItensVendidosFechamentoTurno); }
            set { SetProperty(() => ImprimirItensVendidosFechamentoTurno, value); }
        }

        public BoleanoViewModel ImprimirEtiquetaVolumeEmPapelContinuo
        {
            get { return GetProperty(() => ImprimirEtiquetaVolumeEmPapelContinuo); }
            set { SetProperty(() => ImprimirEtiquetaVolumeEmPapelContinuo, value); }
        }

        public BoleanoViewModel UsarImpresso40ColunasControleEntrega
        {
            get { return GetProperty(() => UsarImpresso40ColunasControleEntrega); }
            set { SetProperty(() => UsarImpresso40ColunasControleEntrega, value); }
        }

        public BoleanoViewModel ImprimirViaEstabelecimentoCarneVendaPrazo
        {
            get { return GetProperty(() => ImprimirViaEstabelecimentoCarneVendaPrazo); }
            set { SetProperty(() => ImprimirViaEstabelecimentoCarneVendaPrazo, value); }
        }

        /// <summary>
        /// Text paired by name with ImprimirViaEstabelecimentoCarneVendaPrazo. Its setter accepts
        /// any value whatever that flag holds.
        /// </summary>
        public TextoViewModel MensagemViaEstabelecimento
        {
            get { return GetProperty(() => MensagemViaEstabelecimento); }
            set { SetProperty(() => MensagemViaEstabelecimento, value); }
        }

        /// <summary>
        /// The third auto-property with a protected setter, also outside the GetProperty and
        /// SetProperty mechanism.
        /// </summary>
        public DepartamentoVendaViewModel DepartamentoVenda { get; protected set; }

        public BoleanoViewModel EnviarBoletoNFeNFCeNoMesmoEmail
        {
            get { return GetProperty(() => EnviarBoletoNFeNFCeNoMesmoEmail); }
            set { SetProperty(() => EnviarBoletoNFeNFCeNoMesmoEmail, value); }
        }

        /// <summary>
        /// Uses the titled InteiroViewModel. No minimum copy count is enforced here, so zero or
        /// negative values are not rejected by this accessor.
        /// </summary>
        public InteiroViewModel NumeroViasComprovanteCarteiraDigital
        {
            get { return GetProperty(() => NumeroViasComprovanteCarteiraDigital); }
            set { SetProperty(() => NumeroViasComprovanteCarteiraDigital, value); }
        }

        /// <summary>
        /// Toggle paired by name with QuantidadeRegistrosCarregarBuscaMovimentacoes.
        /// </summary>
        public BoleanoViewModel CarregarQuantidadeRegistrosBuscaMovimentacao
        {
            get { return GetProperty(() => CarregarQuantidadeRegistrosBuscaMovimentacao); }
            set { SetProperty(() => CarregarQuantidadeRegistrosBuscaMovimentacao, value); }
        }

        /// <summary>
        /// The untitled integer wrapper, unlike NumeroViasComprovanteCarteiraDigital. Its setter
        /// does not consult CarregarQuantidadeRegistrosBuscaMovimentacao and does not check for
        /// zero or negative counts.
        /// </summary>
        public InteiroSemTituloViewModel QuantidadeRegistrosCarregarBuscaMovimentacoes
        {
            get { return GetProperty(() => QuantidadeRegistrosCarregarBuscaMovimentacoes); }
            set { SetProperty(() => QuantidadeRegistrosCarregarBuscaMovimentacoes, value); }
        }

        public BoleanoViewModel ImprimirDanfeNfceEmFolhaA4
        {
            get { return GetProperty(() => ImprimirDanfeNfceEmFolhaA4); }
            set { SetProperty(() => ImprimirDanfeNfceEmFolhaA4, value); }
        }

        public BoleanoViewModel ImprimirSaldoDevedorAposVenda
        {
            get { return GetProperty(() => ImprimirSaldoDevedorAposVenda); }
            set { SetProperty(() => ImprimirSaldoDevedorAposVenda, value); }
        }

        public BoleanoViewModel ImprimirCashbackDisponivelAposVenda
        {
            get { return GetProperty(() => ImprimirCashbackDisponivelAposVenda); }
            set { SetProperty(() => ImprimirCashbackDisponivelAposVenda, value); }
        }

        /// <summary>
        /// Flag paired by name with PercentualLimiteValorUtilizacaoCashBack. The two are stored
        /// independently.
        /// </summary>
        public BoleanoViewModel LimitarUtilizacaoValorCashback
        {
            get { return GetProperty(() => LimitarUtilizacaoValorCashback); }
            set { SetProperty(() => LimitarUtilizacaoValorCashback, value); }
        }

        /// <summary>
        /// A percentage held as a decimal. Nothing here bounds it to 0 to 100, so a value such as
        /// 150 passes through this setter unchanged.
        /// </summary>
        public DecimalSemTituloViewModel PercentualLimiteValorUtilizacaoCashBack
        {
            get { return GetProperty(() => PercentualLimiteValorUtilizacaoCashBack); }
            set { SetProperty(() => PercentualLimiteValorUtilizacaoCashBack, value); }
        }

        public BoleanoViewModel ImprimirDadosDeTributacaoNoItem
        {
            get { return GetProperty(() => ImprimirDadosDeTributacaoNoItem); }
            set { SetProperty(() => ImprimirDadosDeTributacaoNoItem, value); }
        }

        public BoleanoViewModel SuprimirTotalNotaDanfeSimplificadoEtiqueta
        {
            get { return GetProperty(() => SuprimirTotalNotaDanfeSimplificadoEtiqueta); }
            set { SetProperty(() => SuprimirTotalNotaDanfeSimplificadoEtiqueta, value); }
        }

        /// <summary>
        /// One of two DANFE suppression flags, the other being
        /// SuprimirTotalNotaDanfeSimplificadoEtiqueta. They are separate booleans with no
        /// interaction in these accessors.
        /// </summary>
        public BoleanoViewModel SuprimirTotaisReformaTributariaDanfeNfe
        {
            get { return GetProperty(() => SuprimirTotaisReformaTributariaDanfeNfe); }
            set { SetProperty(() => SuprimirTotaisReformaTributariaDanfeNfe, value); }
        }

        /// <summary>
        /// The first of four template selections over MensagemWhatsappModeloDto, one per document
        /// kind and state. They are independent, so nothing here stops the same template from being
        /// chosen for several of them.
        /// </summary>
        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemNotaFiscalEletronica
        {
            get { return GetProperty(() => ModeloMensagemNotaFiscalEletronica); }
            set { SetProperty(() => ModeloMensagemNotaFiscalEletronica, value); }
        }

        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemCupomFiscalEletronico
        {
            get { return GetProperty(() => ModeloMensagemCupomFiscalEletronico); }
            set { SetProperty(() => ModeloMensagemCupomFiscalEletronico, value); }
        }

        /// <summary>
        /// The cancelled-NF-e template, kept separate from the issued-NF-e template above.
        /// </summary>
        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemNotaFiscalEletronicaCancelada
        {
            get { return GetProperty(() => ModeloMensagemNotaFiscalEletronicaCancelada); }
            set { SetProperty(() => ModeloMensagemNotaFiscalEletronicaCancelada, value); }
        }

        /// <summary>
        /// The cancelled-NFC-e template. Like the other three, it is replaced as a whole through
        /// SetProperty.
        /// </summary>
        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemCupomFiscalEletronicoCancelado
        {
            get { return GetProperty(() => ModeloMensagemCupomFiscalEletronicoCancelado); }
            set { SetProperty(() => ModeloMensagemCupomFiscalEletronicoCancelado, value); }
        }
    }
}
