using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalManualProjection
    {
        public static NotaFiscalManualConversao CriaNotaFiscalManual(this Movimentacao movimentacao)
        {
            var documentoFiscalProjection = new NotaFiscalManualConversao();
            documentoFiscalProjection.ProjetarMovimentacao(movimentacao);
            documentoFiscalProjection.ProjetarDocumentoAuxiliar(movimentacao);
            // The fiscal-document projection is the final step, and nothing is set on the object
            // afterwards.
            documentoFiscalProjection.ProjetarDocumentoFiscal(movimentacao);
            return documentoFiscalProjection;
        }
    }
}
