/*
 * Builds a NotaFiscalCompraConversao from a movement by running the shared base, invoice,
 * auxiliary-document and fiscal-document projections in turn on the same object, then setting the
 * subseries. No exception is caught here; when called through MovimentacaoProjection, a failure is
 * logged there and the movement is skipped.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaCompraProjection
    {
        public static NotaFiscalCompraConversao CriarNotaCompra(this Movimentacao movimentacao)
        {
            var notaFiscalCompraConversao = new NotaFiscalCompraConversao();

            MovimentacaoBaseProjection.ProjetarMovimentacao(notaFiscalCompraConversao, movimentacao);
            NotaFiscalProjection.ProjetarNotaFiscal(notaFiscalCompraConversao, movimentacao);
            DocumentoAuxiliarProjection.ProjetarDocumentoAuxiliar(notaFiscalCompraConversao, movimentacao);
            DocumentoFiscalProjection.ProjetarDocumentoFiscal(notaFiscalCompraConversao, movimentacao);
            notaFiscalCompraConversao.SetarNotaFiscalCompra(movimentacao.Subserie);

            return notaFiscalCompraConversao;
        }
    }
}
