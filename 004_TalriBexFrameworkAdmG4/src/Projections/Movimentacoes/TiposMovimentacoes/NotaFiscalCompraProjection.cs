using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalCompraProjection
    {
        public static NotaFiscalEletronicaEntradaConversao CriarNotaFiscalCompra(this Movimentacao movimentacao)
        {
            // Despite the method name, the result type is the electronic-entry conversion, not the
            // NotaFiscalCompraConversao returned by CriarNotaCompra.
            var notaFiscalCompraProjection = new NotaFiscalEletronicaEntradaConversao();
            notaFiscalCompraProjection.ProjetarMovimentacao(movimentacao);
            notaFiscalCompraProjection.ProjetarNotaFiscal(movimentacao);
            notaFiscalCompraProjection.ProjetarDocumentoAuxiliar(movimentacao);
            notaFiscalCompraProjection.ProjetarDocumentoFiscal(movimentacao);
            notaFiscalCompraProjection.ProjetarDocumentoFiscalEletronico(movimentacao);
            return notaFiscalCompraProjection;
        }
    }
}
