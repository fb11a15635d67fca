/*
 * Holds a group of entry, purchase-order, XML-import, default-taxation and quotation settings,
 * each wrapped in a typed DTO (selection, combo box, boolean, text, integer or decimal), with
 * regions named after screen tabs. Every property reads and writes its own private backing field,
 * and every setter refuses null with ArgumentNullException before assigning anything. Each backing
 * field starts as a fresh instance of the matching Null-suffixed type, so together with the setter
 * guard no getter can return null while the object is in use. The properties are independent of
 * one another, share no static state and need no particular order of calls.
 */
using System;


namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    /// <summary>
    /// Mutable settings container whose only members are the property accessors and their backing
    /// fields. The field initializers run for every new instance, so two EntradaDto objects never
    /// share the same placeholder object.
    /// </summary>
    public class EntradaDto
    {
        #region Aba configuracao

        /// <summary>
        /// Sets the pattern every property in the class repeats: the getter hands back the stored
        /// reference as is, and the setter stores any non-null SelecaoDto. For example, after
        /// assigning some selection x, a later assignment of null throws and the getter still
        /// returns x.
        /// </summary>
        public SelecaoDto SequenciaMovimentacaoNFe
        {
            get => this._SequenciaMovimentacaoNFe;
            set
            {
                // The throw expression on the right of ?? is reached only when value is null. It
                // fires before the assignment, so a rejected call leaves the field unchanged, and
                // the exception's parameter name is "value".
                this._SequenciaMovimentacaoNFe = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Same guard as the other properties; the SelecaoDto's contents are stored without any
        /// check here.
        /// </summary>
        public SelecaoDto ModeloEmailPedidoCompra
        {
            get => this._ModeloEmailPedidoCompra;
            set
            {
                this._ModeloEmailPedidoCompra = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public SelecaoDto ModeloMensagemPedidoCompra
        {
            get => this._ModeloMensagemPedidoCompra;
            set
            {
                this._ModeloMensagemPedidoCompra = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Each SelecaoDto is stored as given, with no cross-check against the NFe sequence
        /// selection above.
        /// </summary>
        public SelecaoDto SequenciaMovimentacaoPedidoCompra
        {
            get => this._SequenciaMovimentacaoPedidoCompra;
            set
            {
                this._SequenciaMovimentacaoPedidoCompra = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Combo-box settings follow the same rule: a ComboBoxDto or one of its assignable types is
        /// accepted, and null is refused.
        /// </summary>
        public ComboBoxDto OrientacaoDanfe
        {
            get => this._OrientacaoDanfe;
            set
            {
                this._OrientacaoDanfe = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        #endregion Aba configuracao

        #region Aba CFOP padrão

        /// <summary>
        /// The two default CFOP selections are kept in separate fields, and setting one never
        /// touches the other.
        /// </summary>
        public SelecaoDto CfopPadraoEntradaAjusteMercadoria
        {
            get => this._CfopPadraoEntradaAjusteMercadoria;
            set
            {
                this._CfopPadraoEntradaAjusteMercadoria = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public SelecaoDto CfopPadraoEntrada
        {
            get => this._CfopPadraoEntrada;
            set
            {
                this._CfopPadraoEntrada = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        #endregion Aba CFOP padrão

        #region Aba importar XML

        /// <summary>
        /// Boolean-style settings are stored as BoleanoDto references; only a null reference is
        /// rejected, and the value the wrapper carries is not inspected.
        /// </summary>
        public BoleanoDto AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada
        {
            get => this._AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada;
            set
            {
                this._AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Only a null TextoDto is refused here; whatever text it wraps, empty included, is kept as
        /// given.
        /// </summary>
        public TextoDto NaturezaOperacaoPadraoEntrada
        {
            get => this._NaturezaOperacaoPadraoEntrada;
            set
            {
                this._NaturezaOperacaoPadraoEntrada = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Kept apart from the entry nature-of-operation text above, and either can be changed
        /// alone.
        /// </summary>
        public TextoDto NaturezaOperacaoPadraoCompra
        {
            get => this._NaturezaOperacaoPadraoCompra;
            set
            {
                this._NaturezaOperacaoPadraoCompra = value ?? throw new ArgumentNullException(nameof(value));
            }
        }



        /// <summary>
        /// Same null guard; the option the combo box holds is not checked against anything in this
        /// class.
        /// </summary>
        public ComboBoxDto ModalidadeFretePadrao
        {
            get => this._ModalidadeFretePadrao;
            set
            {
                this._ModalidadeFretePadrao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public BoleanoDto AdicionarTotaisPisCofinsObservacaoNFe
        {
            get => this._AdicionarTotaisPisCofinsObservacaoNFe;
            set
            {
                this._AdicionarTotaisPisCofinsObservacaoNFe = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Each XML-import flag from here to the end of the region has its own field, so turning
        /// one on never changes another.
        /// </summary>
        public BoleanoDto AtualizarCestNcmImportarXml
        {
            get => this._AtualizarCestNcmImportarXml;
            set
            {
                this._AtualizarCestNcmImportarXml = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public BoleanoDto ValidarDestinatarioImportarXml
        {
            get => this._ValidarDestinatarioImportarXml;
            set
            {
                this._ValidarDestinatarioImportarXml = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public BoleanoDto AtualizarCodigoBarrasImportarXml
        {
            get => this._AtualizarCodigoBarrasImportarXml;
            set
            {
                this._AtualizarCodigoBarrasImportarXml = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public BoleanoDto UsarCodigoFornecedorImportacaoXml
        {
            get => this._UsarCodigoFornecedorImportacaoXml;
            set
            {
                this._UsarCodigoFornecedorImportacaoXml = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        #endregion Aba importar XML

        #region Aba tributacao padrão

        /// <summary>
        /// The three default taxation selections in this region are stored apart, and assigning any
        /// one of them leaves the other two as they were.
        /// </summary>
        public SelecaoDto TributacaoFederalPadrao
        {
            get => this._TributacaoFederalPadrao;
            set
            {
                this._TributacaoFederalPadrao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public SelecaoDto TributacaoEstadualPadrao
        {
            get => this._TributacaoEstadualPadrao;
            set
            {
                this._TributacaoEstadualPadrao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Same guard as the federal and state defaults; replacing only this selection leaves those
        /// two untouched.
        /// </summary>
        public SelecaoDto TributacaoIbsCbsPadrao
        {
            get => this._TributacaoIbsCbsPadrao;
            set
            {
                this._TributacaoIbsCbsPadrao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        #endregion Aba tributacao padrão

        /// <summary>
        /// The properties from here to the end of the class sit outside any region but follow the
        /// same null-refusing setter and never-null getter rule.
        /// </summary>
        public BoleanoDto UsarPrecoCustoComoPrecoVendaImportacaoXml
        {
            get => this._UsarPrecoCustoComoPrecoVendaImportacaoXml;
            set
            {
                this._UsarPrecoCustoComoPrecoVendaImportacaoXml = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// A TextoDto holding empty text is accepted, since the setter checks only for a null
        /// reference.
        /// </summary>
        public TextoDto ObservacaoPadrao
        {
            get => this._ObservacaoPadrao;
            set
            {
                this._ObservacaoPadrao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public BoleanoDto UtilizarDataEntradaSaidaDoXml
        {
            get => this._UtilizarDataEntradaSaidaDoXml;
            set
            {
                this._UtilizarDataEntradaSaidaDoXml = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public BoleanoDto UtilizarRelacaoPisCofins
        {
            get => this._UtilizarRelacaoPisCofins;
            set
            {
                this._UtilizarRelacaoPisCofins = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Stored as text, so no format or lookup check is made on the value here.
        /// </summary>
        public TextoDto ContaPadrao
        {
            get => this._ContaPadrao;
            set
            {
                this._ContaPadrao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Same combo-box guard; the option chosen is not checked against the cost-as-sale-price
        /// flag above.
        /// </summary>
        public ComboBoxDto CustoBaseFormacaoPrecoVenda
        {
            get => this._CustoBaseFormacaoPrecoVenda;
            set
            {
                this._CustoBaseFormacaoPrecoVenda = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Quotation settings start here and mirror the purchase-order selections above, each kept
        /// in its own field.
        /// </summary>
        public SelecaoDto SequenciaMovimentacaoCotacao
        {
            get => this._SequenciaMovimentacaoCotacao;
            set
            {
                this._SequenciaMovimentacaoCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public SelecaoDto ModeloEmailCotacao
        {
            get => this._ModeloEmailCotacao;
            set
            {
                this._ModeloEmailCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public SelecaoDto ModeloMensagemCotacao
        {
            get => this._ModeloMensagemCotacao;
            set
            {
                this._ModeloMensagemCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Only a null InteiroDto is refused; whatever number it carries, zero or negative
        /// included, is stored without a range check.
        /// </summary>
        public InteiroDto DiasValidadePadraoCotacao
        {
            get => this._DiasValidadePadraoCotacao;
            set
            {
                this._DiasValidadePadraoCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// The freight, other-costs and payment-term flags are separate fields that can be set in
        /// any combination.
        /// </summary>
        public BoleanoDto ConsiderarFreteNaApuracaoCotacao
        {
            get => this._ConsiderarFreteNaApuracaoCotacao;
            set
            {
                this._ConsiderarFreteNaApuracaoCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public BoleanoDto ConsiderarOutrosCustosNaApuracaoCotacao
        {
            get => this._ConsiderarOutrosCustosNaApuracaoCotacao;
            set
            {
                this._ConsiderarOutrosCustosNaApuracaoCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public BoleanoDto ConsiderarPrazoPagamentoNaApuracaoCotacao
        {
            get => this._ConsiderarPrazoPagamentoNaApuracaoCotacao;
            set
            {
                this._ConsiderarPrazoPagamentoNaApuracaoCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// As with the integer setting, the DecimalDto is checked only for null, not for sign or
        /// range.
        /// </summary>
        public DecimalDto TaxaJurosMensalApuracaoCotacao
        {
            get => this._TaxaJurosMensalApuracaoCotacao;
            set
            {
                this._TaxaJurosMensalApuracaoCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Same decimal guard: no bounds are enforced on the stored value.
        /// </summary>
        public DecimalDto PercentualToleranciaEmpateCotacao
        {
            get => this._PercentualToleranciaEmpateCotacao;
            set
            {
                this._PercentualToleranciaEmpateCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// The three tie-break criteria are set independently, and nothing here stops the same
        /// option from being chosen for more than one of them.
        /// </summary>
        public ComboBoxDto PrimeiroCriterioDesempateCotacao
        {
            get => this._PrimeiroCriterioDesempateCotacao;
            set
            {
                this._PrimeiroCriterioDesempateCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public ComboBoxDto SegundoCriterioDesempateCotacao
        {
            get => this._SegundoCriterioDesempateCotacao;
            set
            {
                this._SegundoCriterioDesempateCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// Last of the three tie-break criteria; its setter also rejects null and keeps the earlier
        /// value when it throws.
        /// </summary>
        public ComboBoxDto TerceiroCriterioDesempateCotacao
        {
            get => this._TerceiroCriterioDesempateCotacao;
            set
            {
                this._TerceiroCriterioDesempateCotacao = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        #region Declaração variveis
        /// <summary>
        /// Each backing field is initialized to a new instance of the Null-suffixed type matching
        /// its declared type. This keeps every getter non-null on a new object before any setter
        /// runs, and each EntradaDto gets its own placeholder instances.
        /// </summary>
        private SelecaoDto _SequenciaMovimentacaoNFe = new SelecaoDtoNull();
        private SelecaoDto _ModeloEmailPedidoCompra = new SelecaoDtoNull();
        private SelecaoDto _ModeloMensagemPedidoCompra = new SelecaoDtoNull();
        private SelecaoDto _SequenciaMovimentacaoPedidoCompra = new SelecaoDtoNull();
        private ComboBoxDto _OrientacaoDanfe = new ComboBoxDtoNull();
        private SelecaoDto _CfopPadraoEntradaAjusteMercadoria = new SelecaoDtoNull();
        private SelecaoDto _CfopPadraoEntrada = new SelecaoDtoNull();
        private BoleanoDto _AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada = new BoleanoDtoNull();
        private TextoDto _NaturezaOperacaoPadraoEntrada = new TextoDtoNull();
        private TextoDto _NaturezaOperacaoPadraoCompra = new TextoDtoNull();
        private ComboBoxDto _ModalidadeFretePadrao = new ComboBoxDtoNull();
        private BoleanoDto _AdicionarTotaisPisCofinsObservacaoNFe = new BoleanoDtoNull();
        private BoleanoDto _AtualizarCestNcmImportarXml = new BoleanoDtoNull();
        private BoleanoDto _ValidarDestinatarioImportarXml = new BoleanoDtoNull();
        private BoleanoDto _AtualizarCodigoBarrasImportarXml = new BoleanoDtoNull();
        private BoleanoDto _UsarCodigoFornecedorImportacaoXml = new BoleanoDtoNull();
        private SelecaoDto _TributacaoFederalPadrao = new SelecaoDtoNull();
        private SelecaoDto _TributacaoEstadualPadrao = new SelecaoDtoNull();
        private SelecaoDto _TributacaoIbsCbsPadrao = new SelecaoDtoNull();
        private BoleanoDto _UsarPrecoCustoComoPrecoVendaImportacaoXml = new BoleanoDtoNull();
        private TextoDto _ObservacaoPadrao = new TextoDtoNull();
        private BoleanoDto _UtilizarDataEntradaSaidaDoXml = new BoleanoDtoNull();
        private BoleanoDto _UtilizarRelacaoPisCofins = new BoleanoDtoNull();
        private TextoDto _ContaPadrao = new TextoDtoNull();
        private ComboBoxDto _CustoBaseFormacaoPrecoVenda = new ComboBoxDtoNull();
        private SelecaoDto _SequenciaMovimentacaoCotacao = new SelecaoDtoNull();
        private SelecaoDto _ModeloEmailCotacao = new SelecaoDtoNull();
        private SelecaoDto _ModeloMensagemCotacao = new SelecaoDtoNull();
        /// <summary>
        /// Starts as a new InteiroDtoNull, so reading the days setting before assigning it returns
        /// that placeholder instead of null.
        /// </summary>
        private InteiroDto _DiasValidadePadraoCotacao = new InteiroDtoNull();
        private BoleanoDto _ConsiderarFreteNaApuracaoCotacao = new BoleanoDtoNull();
        private BoleanoDto _ConsiderarOutrosCustosNaApuracaoCotacao = new BoleanoDtoNull();
        private BoleanoDto _ConsiderarPrazoPagamentoNaApuracaoCotacao = new BoleanoDtoNull();
        /// <summary>
        /// The two decimal fields start as separate new DecimalDtoNull instances and are never
        /// shared.
        /// </summary>
        private DecimalDto _TaxaJurosMensalApuracaoCotacao = new DecimalDtoNull();
        private DecimalDto _PercentualToleranciaEmpateCotacao = new DecimalDtoNull();
        private ComboBoxDto _PrimeiroCriterioDesempateCotacao = new ComboBoxDtoNull();
        private ComboBoxDto _SegundoCriterioDesempateCotacao = new ComboBoxDtoNull();
        /// <summary>
        /// The last field follows the same rule as the others, so all thirty-seven properties start
        /// non-null.
        /// </summary>
        private ComboBoxDto _TerceiroCriterioDesempateCotacao = new ComboBoxDtoNull();
        #endregion
    }
}
