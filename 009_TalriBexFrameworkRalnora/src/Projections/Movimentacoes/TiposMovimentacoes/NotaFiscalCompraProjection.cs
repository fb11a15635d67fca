/*
 * Builds an electronic entry invoice conversion from a movement with the same four shared
 * projections that NotaCompraProjection uses, followed by the electronic fiscal document
 * projection instead of a subseries. Each step writes onto the same object, and exceptions go to
 * the caller, which in MovimentacaoProjection logs them and skips the movement.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalCompraProjection
    {
        public static NotaFiscalEletronicaEntradaConversao CriarNotaFiscalCompra(this Movimentacao movimentacao)
        {
            var notaFiscalEletronicaEntradaConversao = new NotaFiscalEletronicaEntradaConversao();

            MovimentacaoBaseProjection.ProjetarMovimentacao(notaFiscalEletronicaEntradaConversao, movimentacao);
            NotaFiscalProjection.ProjetarNotaFiscal(notaFiscalEletronicaEntradaConversao, movimentacao);
            DocumentoAuxiliarProjection.ProjetarDocumentoAuxiliar(notaFiscalEletronicaEntradaConversao, movimentacao);
            DocumentoFiscalProjection.ProjetarDocumentoFiscal(notaFiscalEletronicaEntradaConversao, movimentacao);
            DocumentoFiscalEletronicoProjection.ProjetarDocumentoFiscalEletronico(notaFiscalEletronicaEntradaConversao, movimentacao);

            return notaFiscalEletronicaEntradaConversao;
        }
    }
}
