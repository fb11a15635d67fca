/*
 * An extension that sets a DocumentoFiscalConversao from the Movimentacao's Modelo and Serie,
 * passing an empty string as the third argument.
 */
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.Base
{
    public static class DocumentoFiscalProjection
    {
        public static void ProjetarDocumentoFiscal(this DocumentoFiscalConversao documentoFiscalConversao,
            Movimentacao movimentacao)
        {
            documentoFiscalConversao.SetarDocumentoFiscal(movimentacao.Modelo, movimentacao.Serie, string.Empty);
        }
    }
}
