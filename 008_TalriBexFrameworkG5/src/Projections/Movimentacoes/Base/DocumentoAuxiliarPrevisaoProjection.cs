/*
 * Sets the forecast date-time of a DocumentoAuxiliarPrevisaoConversao from a Movimentacao, using
 * the DAV/OS forecast when available.
 */
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.Base
{
    public static class DocumentoAuxiliarPrevisaoProjection
    {
        public static void ProjetarDocumentoAuxiliarPrevisao(this DocumentoAuxiliarPrevisaoConversao documentoAuxiliarPrevisaoConversao, Movimentacao movimentacao)
        {
            var movimentacaoDavOs = movimentacao.MovimentacaoDavOs;

            // Falls back to DataHoraEmissao when there is no MovimentacaoDavOs or it gives no
            // forecast.
            documentoAuxiliarPrevisaoConversao.SetarDocumentoAuxiliarPrevisao(movimentacaoDavOs?.DataHoraPrevisao ?? movimentacao.DataHoraEmissao);
        }
    }
}
