/*
 * Builds a NotaFiscalEletronicaSaidaConversao from a movement by running the same five shared
 * projections, in the same order, as the consumer invoice builder. Unlike that builder, no change
 * or payments are set here.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkDfe.Projections.Movimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalVendaProjection
    {
        /// <summary>
        /// Extension on Movimentacao. The returned object is the single instance that every
        /// projection was handed.
        /// </summary>
        public static NotaFiscalEletronicaSaidaConversao CriarNotaFiscalVenda(this Movimentacao movimentacao)
        {
            var documentoFiscalAVistaConversao = new NotaFiscalEletronicaSaidaConversao();

            MovimentacaoBaseProjection.ProjetarMovimentacao(documentoFiscalAVistaConversao, movimentacao);
            NotaFiscalProjection.ProjetarNotaFiscal(documentoFiscalAVistaConversao, movimentacao);
            DocumentoAuxiliarProjection.ProjetarDocumentoAuxiliar(documentoFiscalAVistaConversao, movimentacao);
            DocumentoFiscalProjection.ProjetarDocumentoFiscal(documentoFiscalAVistaConversao, movimentacao);
            DocumentoFiscalEletronicoProjection.ProjetarDocumentoFiscalEletronico(documentoFiscalAVistaConversao, movimentacao);

            return documentoFiscalAVistaConversao;
        }
    }
}
