/*
 * Part of the Saida configuration group, holding two refresh operations that hand work down to its
 * individual configuration entries. One forwards a visible payment-species list to the pre-sale
 * payment entry. The other passes the sequence-movement repository's GetById lookup, as a
 * delegate, to a fixed series of entries so each can refresh its reference description. Neither
 * method reads or changes state of its own, so any effect lies in the entries they call.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class Saida: GrupoConfiguracao
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers, so it keeps its own
        /// stack frame; the same attribute is on the next method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void AtualizarListaEspeciePagamentoVisivel(ListaEspeciePagamentoVisivel listaEspeciePagamentoVisivel)
        {
            // Only the UtilizarPagamentoNaPreVenda entry receives the list; no other entry is
            // touched, and the argument is passed on unchanged with no null check here.
            this.UtilizarPagamentoNaPreVenda.AtualizarListaEspeciePagamentoVisivel(listaEspeciePagamentoVisivel);
        }
        /// <summary>
        /// Calls run one after another in the order written, so an exception from one entry leaves
        /// every later entry unrefreshed while earlier ones keep their update.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void AtualizarNumerosSequenciasMovimentacao(ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead)
        {
            // GetById is passed as a method group, not called, so the lookup runs inside each
            // entry. If the repository argument is null, building this delegate throws
            // NullReferenceException before any entry is refreshed.
            this.UtilizarPagamentoNaPreVenda.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            // Each line builds a new delegate bound to the same repository instance, so every
            // entry looks up through the same source.
            this.TipoTomadorPadraoCte.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirCodigoBarrasItemDanfeNfe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirStItemDanfeNfe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirFcpItemDanfeNfe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.DescricaoItemAgrupadoAoFaturarDavOs.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirValoresDescritivoConcatenado.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.QuantidadePaineisSenha.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.RegistrosPorPaginaOrdemServico.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.UtilizarValidacaoTicketConsumo.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.DiasValidadeTicketConsumo.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.HoraFinalValidadeTicketConsumo.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ManterItemRemovidoDav.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.MostrarSomenteLotesValidos.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ModeloMensagemPreVenda.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirLocalizacao.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            // Each entry decides for itself when to call the lookup and with which identifier, so
            // none of this method's lines depend on another's result.
            this.OrdenarLocalizacao.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirNcm.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.SolicitarEmissaoNfePessoaJuridica.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ProdutoServicoConsumacaoMinima.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.DeliveryEntregaGratis.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ValorMinimoDeliveryEntregaGratis.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirPreVendaEmFolhaA4.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.OrientacaoDanfeNfePdv.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.CouvertArtistico.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirParcelamentoDavDavOs.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirMarca.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ModalidadeFretePadraoMobile.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.TransportadoraPadraoMobile.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.MostrarSomenteItensComQuantidadeSaldoPositiva.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirPreferencialmenteNomeFantasia.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ModeloEmailNotaFiscalEletronicaTransportadora.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ExibirTotalBrutoNosImpressos.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.SolicitarCompartilhamentoWhatsApp.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            // No result is returned or checked, so a caller learns of a failure only through an
            // exception raised by one of these calls.
            this.UtilizarFuncionalidadeSegmentacaoItensOrcamento.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
        }
    }
}
