/*
 * Copies a movement's model and series into a DocumentoFiscalConversao with one
 * SetarDocumentoFiscal call, passing an empty string as the third value.
 */
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base
{
    public static class DocumentoFiscalProjection
    {
        public static void ProjetarDocumentoFiscal(this DocumentoFiscalConversao documentoFiscalConversao, Movimentacao movimentacao)
        {
            documentoFiscalConversao.SetarDocumentoFiscal(movimentacao.Modelo, movimentacao.Serie, string.Empty);
        }
    }
}
