/*
 * Gathers a set of configuration entries into one group derived from GrupoConfiguracao, with one
 * strongly typed property per setting. Outside code can read each property, but only this class
 * and its subclasses can assign one, because every setter is protected. The constructor starts the
 * instance by calling InicializarListasEColecoes. AtualizarNumerosSequenciasMovimentacao is the
 * only behaviour here: it hands the repository's lookup to the three sequence settings so each can
 * refresh its reference description.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public partial class Entrada : GrupoConfiguracao
    {
        #region Construtores

        /// <summary>
        /// A parameterless constructor that runs only the initialisation call below and assigns no
        /// property, so every setting stays null until it is set elsewhere in the class hierarchy.
        /// </summary>
        public Entrada()
        {
            this.InicializarListasEColecoes();
        }   
        #endregion

        #region Atributos
        /// <summary>
        /// Every property is virtual with a protected setter, so derived types can override the
        /// getter and only this hierarchy can replace a setting object.
        /// </summary>
        public virtual SequenciaMovimentacaoNFe SequenciaMovimentacaoNFe { get; protected set; }

        public virtual ModeloEmailPedidoCompra ModeloEmailPedidoCompra { get; protected set; }

        /// <summary>
        /// This is one of the three sequence settings read by
        /// AtualizarNumerosSequenciasMovimentacao, along with SequenciaMovimentacaoNFe and
        /// SequenciaMovimentacaoCotacao, so it must be non-null before that method runs.
        /// </summary>
        public virtual SequenciaMovimentacaoPedidoCompra SequenciaMovimentacaoPedidoCompra { get; protected set; }    

        public virtual OrientacaoDanfeEntrada OrientacaoDanfe { get; protected set; }

        public virtual CfopPadraoEntradaAjusteMercadoria CfopPadraoEntradaAjusteMercadoria { get; protected set; }

        public virtual CfopPadraoEntrada CfopPadraoEntrada { get; protected set; }

        public virtual AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada { get; protected set; }

        public virtual NaturezaOperacaoPadraoEntrada NaturezaOperacaoPadraoEntrada { get; protected set; }

        public virtual NaturezaOperacaoPadraoCompra NaturezaOperacaoPadraoCompra { get; protected set; }    

        public virtual ModalidadeFretePadrao ModalidadeFretePadrao { get; protected set; }

        public virtual AdicionarTotaisPisCofinsObservacaoNFe AdicionarTotaisPisCofinsObservacaoNFe { get; protected set; }

        public virtual AtualizarNcmCestImportarXml AtualizarNcmCestImportarXml { get; protected set; }

        public virtual ValidarDestinatarioImportarXml ValidarDestinatarioImportarXml { get; protected set; }

        public virtual AtualizarCodigoBarrasImportarXml AtualizarCodigoBarrasImportarXml { get; protected set; }

        public virtual UsarCodigoFornecedorImportarXml UsarCodigoFornecedorImportarXml { get; protected set; }

        public virtual TributacaoFederalPadrao TributacaoFederalPadrao { get; protected set; }

        public virtual TributacaoEstadualPadrao TributacaoEstadualPadrao { get; protected set; }

        public virtual TributacaoIbsCbsPadrao TributacaoIbsCbsPadrao { get; protected set; }

        public virtual UsarPrecoCustoComoPrecoVendaImportacaoXml UsarPrecoCustoComoPrecoVendaImportacaoXml { get; protected set; }

        public virtual ObservacaoPadrao ObservacaoPadrao { get; protected set; }

        public virtual UtilizarDataEntradaSaidaDoXml UtilizarDataEntradaSaidaDoXml { get; protected set; }

        public virtual ModeloMensagemPedidoCompra ModeloMensagemPedidoCompra { get; protected set; }

        public virtual UtilizarRelacaoPisCofins UtilizarRelacaoPisCofins { get; protected set; }

        public virtual ContaPadrao ContaPadrao { get; protected set; }

        public virtual CustoBaseFormacaoPrecoVenda CustoBaseFormacaoPrecoVenda { get; protected set; }

        public virtual SequenciaMovimentacaoCotacao SequenciaMovimentacaoCotacao { get; protected set; }

        public virtual ModeloEmailCotacao ModeloEmailCotacao { get; protected set; }

        public virtual ModeloMensagemCotacao ModeloMensagemCotacao { get; protected set; }

        public virtual DiasValidadePadraoCotacao DiasValidadePadraoCotacao { get; protected set; }

        public virtual ConsiderarFreteNaApuracaoCotacao ConsiderarFreteNaApuracaoCotacao { get; protected set; }

        public virtual ConsiderarOutrosCustosNaApuracaoCotacao ConsiderarOutrosCustosNaApuracaoCotacao { get; protected set; }

        public virtual ConsiderarPrazoPagamentoNaApuracaoCotacao ConsiderarPrazoPagamentoNaApuracaoCotacao { get; protected set; }

        public virtual TaxaJurosMensalApuracaoCotacao TaxaJurosMensalApuracaoCotacao { get; protected set; }

        public virtual PercentualToleranciaEmpateCotacao PercentualToleranciaEmpateCotacao { get; protected set; }

        public virtual PrimeiroCriterioDesempateCotacao PrimeiroCriterioDesempateCotacao { get; protected set; }

        public virtual SegundoCriterioDesempateCotacao SegundoCriterioDesempateCotacao { get; protected set; }

        public virtual TerceiroCriterioDesempateCotacao TerceiroCriterioDesempateCotacao { get; protected set; }

        #endregion

        #region Metodos Virtual
        /// <summary>
        /// The repository method GetById is passed as a delegate, so each setting decides when and
        /// with which id it is called; no lookup happens in this method itself.
        /// </summary>
        public virtual void AtualizarNumerosSequenciasMovimentacao(ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead)
        {
            // The three updates run in a fixed order, NFe first, then the purchase-order and
            // quotation sequences. If any of the three properties is null, a
            // NullReferenceException stops the method there, and any sequences after it are left
            // as they were.
            this.SequenciaMovimentacaoNFe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.SequenciaMovimentacaoPedidoCompra.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            // The quotation sequence is updated last, so an exception thrown by an earlier setting
            // or by the GetById delegate means this one is never refreshed.
            this.SequenciaMovimentacaoCotacao.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
        }
        #endregion
    }

}
