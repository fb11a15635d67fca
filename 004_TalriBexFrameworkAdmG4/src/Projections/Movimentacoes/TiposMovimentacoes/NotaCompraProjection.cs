using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaCompraProjection
    {
        public static NotaFiscalCompraConversao CriarNotaCompra(this Movimentacao movimentacao)
        {
            var notaFiscalCompraProjection = new NotaFiscalCompraConversao();
            notaFiscalCompraProjection.ProjetarMovimentacao(movimentacao);
            notaFiscalCompraProjection.ProjetarNotaFiscal(movimentacao);
            notaFiscalCompraProjection.ProjetarDocumentoAuxiliar(movimentacao);
            notaFiscalCompraProjection.ProjetarDocumentoFiscal(movimentacao);
            // Only the Subserie is handed to this setter, not the whole movimentacao.
            notaFiscalCompraProjection.SetarNotaFiscalCompra(movimentacao.Subserie);
            return notaFiscalCompraProjection;
        }
    }
}
