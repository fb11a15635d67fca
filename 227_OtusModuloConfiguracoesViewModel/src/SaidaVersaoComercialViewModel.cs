/*
 * Holds the editable sales-output settings for the commercial version as child view models over a
 * ConfiguracaoDto. These settings cover numbering sequences, e-mail templates, DANFE print flags,
 * stock and alert options, barcode choices, TEF, roll size, backup directory and free texts. Most
 * properties keep their values through the base class's GetProperty/SetProperty, keyed by a lambda
 * that names the property. A few are auto-properties with protected setters, assigned once in the
 * constructor. The constructor passes the DTO to the base class and uses sections of a
 * ConfiguracaoClient to seed the TEF, roll-size, chart-of-accounts, cost-center and department
 * view models.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public partial class SaidaVersaoComercialViewModel : ViewModelDtoBase<ConfiguracaoDto>
    {
        #region Propriedades
        /// <summary>
        /// The NFe, NFCe and NFCe contingency sequence selections are separate SelecaoViewModel
        /// instances over the same SequenciaMovimentacaoDto type, so setting one replaces only that
        /// selection and leaves the other two as they were.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaMovimentacaoNFe
        {
            // The property is named through a lambda rather than a string, so renaming the
            // property keeps the stored key in step; every other GetProperty/SetProperty pair
            // below follows the same pattern.
            get { return GetProperty(() => SequenciaMovimentacaoNFe); }
            set { SetProperty(() => SequenciaMovimentacaoNFe, value); }
        }
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaMovimentacaoNFCe
        {
            get { return GetProperty(() => SequenciaMovimentacaoNFCe); }
            set { SetProperty(() => SequenciaMovimentacaoNFCe, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> SequenciaMovimentacaoNFCeContingencia
        {
            get { return GetProperty(() => SequenciaMovimentacaoNFCeContingencia); }
            set { SetProperty(() => SequenciaMovimentacaoNFCeContingencia, value); }
        }

        /// <summary>
        /// All six e-mail template selections share the EmailModeloDto type, one per document kind
        /// and its cancelled counterpart. Because the types match, swapping two of these
        /// assignments would still compile, so match each property to its document by name.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto> ModeloEmailNotaFiscalEletronica
        {
            get { return GetProperty(() => ModeloEmailNotaFiscalEletronica); }
            set { SetProperty(() => ModeloEmailNotaFiscalEletronica, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto> ModeloEmailCupomFiscalEletronico
        {
            get { return GetProperty(() => ModeloEmailCupomFiscalEletronico); }
            set { SetProperty(() => ModeloEmailCupomFiscalEletronico, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto> ModeloEmailCartaCorrecao
        {
            get { return GetProperty(() => ModeloEmailCartaCorrecao); }
            set { SetProperty(() => ModeloEmailCartaCorrecao, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto> ModeloEmailNotaFiscalEletronicaCancelada
        {
            get { return GetProperty(() => ModeloEmailNotaFiscalEletronicaCancelada); }
            set { SetProperty(() => ModeloEmailNotaFiscalEletronicaCancelada, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto> ModeloEmailCupomFiscalEletronicoCancelado
        {
            get { return GetProperty(() => ModeloEmailCupomFiscalEletronicoCancelado); }
            set { SetProperty(() => ModeloEmailCupomFiscalEletronicoCancelado, value); }
        }

        /// <summary>
        /// Boolean options are BoleanoViewModel objects rather than bool values. The setter only
        /// runs through SetProperty when the whole wrapper is replaced, not when a value inside an
        /// existing wrapper changes.
        /// </summary>
        public BoleanoViewModel ImprimirDetalheDaVendaNfce
        {
            get { return GetProperty(() => ImprimirDetalheDaVendaNfce); }
            set { SetProperty(() => ImprimirDetalheDaVendaNfce, value); }
        }
        public BoleanoViewModel ImprimirDanfeNfceResumido
        {
            get { return GetProperty(() => ImprimirDanfeNfceResumido); }
            set { SetProperty(() => ImprimirDanfeNfceResumido, value); }
        }
        public BoleanoViewModel ImprimirItemResumidoDanfeNfce
        {
            get { return GetProperty(() => ImprimirItemResumidoDanfeNfce); }
            set { SetProperty(() => ImprimirItemResumidoDanfeNfce, value); }
        }
        public BoleanoViewModel ImprimirItemResumidoDanfeNfe
        {
            get { return GetProperty(() => ImprimirItemResumidoDanfeNfe); }
            set { SetProperty(() => ImprimirItemResumidoDanfeNfe, value); }
        }
        public BoleanoViewModel ExibirAssinaturaDataRecebimentoTodasPaginas
        {
            get { return GetProperty(() => ExibirAssinaturaDataRecebimentoTodasPaginas); }
            set { SetProperty(() => ExibirAssinaturaDataRecebimentoTodasPaginas, value); }
        }
        public BoleanoViewModel PermitirEstoqueNegativo
        {
            get { return GetProperty(() => PermitirEstoqueNegativo); }
            set { SetProperty(() => PermitirEstoqueNegativo, value); }
        }
        public BoleanoViewModel PermitirEstoqueNegativoDocumentoAuxiliarVenda
        {
            get { return GetProperty(() => PermitirEstoqueNegativoDocumentoAuxiliarVenda); }
            set { SetProperty(() => PermitirEstoqueNegativoDocumentoAuxiliarVenda, value); }
        }
        public BoleanoViewModel ValidarEstoqueAoFaturar
        {
            get { return GetProperty(() => ValidarEstoqueAoFaturar); }
            set { SetProperty(() => ValidarEstoqueAoFaturar, value); }
        }
        public BoleanoViewModel AlertarQuantidadeMinimaMaximaAtingida
        {
            get { return GetProperty(() => AlertarQuantidadeMinimaMaximaAtingida); }
            set { SetProperty(() => AlertarQuantidadeMinimaMaximaAtingida, value); }
        }
        public BoleanoViewModel AlertarClienteInadimplente
        {
            get { return GetProperty(() => AlertarClienteInadimplente); }
            set { SetProperty(() => AlertarClienteInadimplente, value); }
        }
        public BoleanoViewModel AlertarItemDuplicado
        {
            get { return GetProperty(() => AlertarItemDuplicado); }
            set { SetProperty(() => AlertarItemDuplicado, value); }
        }
        public BoleanoViewModel EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco
        {
            get { return GetProperty(() => EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco); }
            set { SetProperty(() => EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco, value); }
        }
        /// <summary>
        /// OrientacaoDanfe, InformacaoCodigoBarras and DigitosCodigoInformacaoCodigoBarras are
        /// ComboBoxViewModel instances, so the allowed choices come from the list each combo is
        /// given, not from this class.
        /// </summary>
        public ComboBoxViewModel OrientacaoDanfe
        {
            get { return GetProperty(() => OrientacaoDanfe); }
            set { SetProperty(() => OrientacaoDanfe, value); }
        }

        public ComboBoxViewModel InformacaoCodigoBarras
        {
            get { return GetProperty(() => InformacaoCodigoBarras); }
            set { SetProperty(() => InformacaoCodigoBarras, value); }
        }

        public ComboBoxViewModel DigitosCodigoInformacaoCodigoBarras
        {
            get { return GetProperty(() => DigitosCodigoInformacaoCodigoBarras); }
            set { SetProperty(() => DigitosCodigoInformacaoCodigoBarras, value); }
        }
        /// <summary>
        /// This flag and the print-request flags that follow use the same BoleanoViewModel storage
        /// as the options above, so each can be replaced independently through its setter.
        /// </summary>
        public BoleanoViewModel EmiteDocumentoFiscalConjugado
        {
            get { return GetProperty(() => EmiteDocumentoFiscalConjugado); }
            set { SetProperty(() => EmiteDocumentoFiscalConjugado, value); }
        }
        public BoleanoViewModel ImprimirViaUnicaDanfeNfceContingencia
        {
            get { return GetProperty(() => ImprimirViaUnicaDanfeNfceContingencia); }
            set { SetProperty(() => ImprimirViaUnicaDanfeNfceContingencia, value); }
        }
        public BoleanoViewModel SolicitarImpressao
        {
            get { return GetProperty(() => SolicitarImpressao); }
            set { SetProperty(() => SolicitarImpressao, value); }
        }
        public BoleanoViewModel SolicitarImpressaoTicketTroca
        {
            get { return GetProperty(() => SolicitarImpressaoTicketTroca); }
            set { SetProperty(() => SolicitarImpressaoTicketTroca, value); }
        }
        public BoleanoViewModel ImprimirValorCreditoTicketTroca
        {
            get { return GetProperty(() => ImprimirValorCreditoTicketTroca); }
            set { SetProperty(() => ImprimirValorCreditoTicketTroca, value); }
        }
        /// <summary>
        /// Tef and TamanhoBobina are plain auto-properties with protected setters, so they bypass
        /// GetProperty/SetProperty. The constructor builds them once from the matching sections of
        /// the client configuration.
        /// </summary>
        public TefViewModel Tef { get; protected set; }
        public TamanhoBobinaViewModel TamanhoBobina { get; protected set; }
        #endregion
        #region Propriedades Modulo Venda
        /// <summary>
        /// These two sale-module flags are also protected-set auto-properties, so outside code can
        /// read them but cannot replace them. The constructor shown here does not assign them.
        /// </summary>
        public BoleanoViewModel SolicitarClienteAberturaDocumentoFiscal { get; protected set; }
        public BoleanoViewModel SolicitarVendedorAberturaDocumentoFiscal { get; protected set; }
        #endregion
        /// <summary>
        /// The backup directory choice is a SelecaoDiretorioViewModel stored through SetProperty,
        /// unlike the auto-properties just above.
        /// </summary>
        public SelecaoDiretorioViewModel DiretorioBackup
        {
            get { return GetProperty(() => DiretorioBackup); }
            set { SetProperty(() => DiretorioBackup, value); }
        }

        #region Menssagem Promocional
        /// <summary>
        /// The promotional message is split into two independent free-text lines, each held in its
        /// own TextoViewModel.
        /// </summary>
        public TextoViewModel MensagemPromocionalTextoLivreLinha1
        {
            get { return GetProperty(() => MensagemPromocionalTextoLivreLinha1); }
            set { SetProperty(() => MensagemPromocionalTextoLivreLinha1, value); }
        }
        public TextoViewModel MensagemPromocionalTextoLivreLinha2
        {
            get { return GetProperty(() => MensagemPromocionalTextoLivreLinha2); }
            set { SetProperty(() => MensagemPromocionalTextoLivreLinha2, value); }
        }
        #endregion

        #region Observação Padrão(Texto livre inserido automaticamente nas observações do documento nota de venda
        public TextoViewModel ObservacaoPadrao
        {
            get { return GetProperty(() => ObservacaoPadrao); }
            set { SetProperty(() => ObservacaoPadrao, value); }
        }
        #endregion

        #region NFCe
        /// <summary>
        /// This NFCe option is stored like the other boolean flags, as a BoleanoViewModel replaced
        /// through SetProperty.
        /// </summary>
        public BoleanoViewModel VerificarInternetNFCe
        {
            get { return GetProperty(() => VerificarInternetNFCe); }
            set { SetProperty(() => VerificarInternetNFCe, value); }
        }
        #endregion
        /// <summary>
        /// The client-side configuration is kept for the life of the view model. Being readonly, it
        /// is fixed at construction, and being protected, it is readable by derived classes.
        /// </summary>
        protected readonly ConfiguracaoClient ConfiguracaoClientDto;
        /// <summary>
        /// Two sources feed the view model: the ConfiguracaoDto goes to ViewModelDtoBase, and the
        /// ConfiguracaoClient supplies the sections used to build the child view models below.
        /// </summary>
        public SaidaVersaoComercialViewModel(ConfiguracaoDto dto, ConfiguracaoClient configuracaoClientDto) : base(dto)
        {
            this.ConfiguracaoClientDto = configuracaoClientDto;
            // Each child view model receives only its own section of the client configuration: Tef
            // for TefViewModel and TamanhoBobina for TamanhoBobinaViewModel.
            Tef = new TefViewModel(configuracaoClientDto?.Tef);
            TamanhoBobina = new TamanhoBobinaViewModel(configuracaoClientDto?.TamanhoBobina);

            // When the client configuration holds no chart-of-accounts, cost-center or department
            // section, the ?? falls back to a new default from that type's Criar factory. For
            // example, a null ConfiguracaoCentroCustoPontoDeVenda yields a view model built from
            // ConfiguracaoCentroCustoLocal.Criar().
            PlanoContaPontoDeVenda = new PlanoContaPontoDeVendaViewModel(configuracaoClientDto.ConfiguracaoPlanoContaPontoDeVenda ?? ConfiguracaoPlanoContaLocal.Criar());
            CentroCustoPontoDeVenda = new CentroCustoPontoDeVendaViewModel(configuracaoClientDto.ConfiguracaoCentroCustoPontoDeVenda ?? ConfiguracaoCentroCustoLocal.Criar());
            DepartamentoVenda = new DepartamentoVendaViewModel(configuracaoClientDto.ConfiguracaoDepartamentoVenda ?? ConfiguracaoDepartamentoVenda.Criar());
        }
    }
}
