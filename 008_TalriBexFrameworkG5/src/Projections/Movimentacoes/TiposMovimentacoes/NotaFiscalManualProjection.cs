/*
 * Builds a NotaFiscalManualConversao from a Movimentacao using only the base movement, auxiliary
 * document and fiscal document projections, in that order. Unlike the consumer and sale invoice
 * builders, it runs neither NotaFiscalProjection nor the electronic document step.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalManualProjection
    {
        public static NotaFiscalManualConversao CriaNotaFiscalManual(this Movimentacao movimentacao)
        {
            var notaFiscalManualConversao = new NotaFiscalManualConversao();

            MovimentacaoBaseProjection.ProjetarMovimentacao(notaFiscalManualConversao, movimentacao);
            DocumentoAuxiliarProjection.ProjetarDocumentoAuxiliar(notaFiscalManualConversao, movimentacao);
            DocumentoFiscalProjection.ProjetarDocumentoFiscal(notaFiscalManualConversao, movimentacao);

            return notaFiscalManualConversao;
        }
    }
}
