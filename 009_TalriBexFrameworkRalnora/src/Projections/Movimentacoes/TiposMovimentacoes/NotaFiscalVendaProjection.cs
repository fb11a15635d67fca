/*
 * Builds a sale conversion by running the shared movement, note, auxiliary document, fiscal
 * document and electronic fiscal document projections in order on a new
 * NotaFiscalEletronicaSaidaConversao, which is returned. Unlike the consumer note, it sets no
 * change amount or payments.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalVendaProjection
    {
        public static NotaFiscalEletronicaSaidaConversao CriarNotaFiscalVenda(this Movimentacao movimentacao)
        {
            var documentoFiscalVenda = new NotaFiscalEletronicaSaidaConversao();
            documentoFiscalVenda.ProjetarMovimentacao(movimentacao);
            documentoFiscalVenda.ProjetarNotaFiscal(movimentacao);
            documentoFiscalVenda.ProjetarDocumentoAuxiliar(movimentacao);
            documentoFiscalVenda.ProjetarDocumentoFiscal(movimentacao);
            documentoFiscalVenda.ProjetarDocumentoFiscalEletronico(movimentacao);
            return documentoFiscalVenda;
        }
    }
}
