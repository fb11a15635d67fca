/*
 * Builds a NotaFiscalCompraConversao from a Movimentacao. The movement, nota fiscal,
 * auxiliary-document and fiscal-document projections run first, and SetarNotaFiscalCompra then
 * adds the Subserie.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaCompraProjection
    {
        public static NotaFiscalCompraConversao CriarNotaCompra(this Movimentacao movimentacao)
        {
            // MovimentacaoDocumentoFiscal is read up front and must be non-null, or reading
            // Subserie below throws.
            var movimentacaoDocumentoFiscal = movimentacao.MovimentacaoDocumentoFiscal;
            var notaFiscalCompra = new NotaFiscalCompraConversao();
            notaFiscalCompra.ProjetarMovimentacao(movimentacao);
            notaFiscalCompra.ProjetarNotaFiscal(movimentacao);
            notaFiscalCompra.ProjetarDocumentoAuxiliar(movimentacao);
            notaFiscalCompra.ProjetarDocumentoFiscal(movimentacao);
            notaFiscalCompra.SetarNotaFiscalCompra(movimentacaoDocumentoFiscal.Subserie);
            return notaFiscalCompra;
        }
    }
}
