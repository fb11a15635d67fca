/*
 * Builds a NotaFiscalEletronicaEntradaConversao from a Movimentacao with the same four projections
 * as the purchase note, plus ProjetarDocumentoFiscalEletronico. Unlike NotaCompraProjection, it
 * sets no Subserie and reads no document field itself, leaving all data to the projections.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalCompraProjection
    {
        public static NotaFiscalEletronicaEntradaConversao CriarNotaFiscalCompra(this Movimentacao movimentacao)
        {
            var notaFiscalCompra = new NotaFiscalEletronicaEntradaConversao();
            notaFiscalCompra.ProjetarMovimentacao(movimentacao);
            notaFiscalCompra.ProjetarNotaFiscal(movimentacao);
            notaFiscalCompra.ProjetarDocumentoAuxiliar(movimentacao);
            notaFiscalCompra.ProjetarDocumentoFiscal(movimentacao);
            notaFiscalCompra.ProjetarDocumentoFiscalEletronico(movimentacao);
            return notaFiscalCompra;
        }
    }
}
