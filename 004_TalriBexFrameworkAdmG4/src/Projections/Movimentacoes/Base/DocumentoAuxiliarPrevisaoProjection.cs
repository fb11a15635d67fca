/*
 * Sets the forecast date on an auxiliary document conversion from a movement, using the service
 * order's forecast date and the emission date otherwise.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base
{
    public static class DocumentoAuxiliarPrevisaoProjection
    {
        public static void ProjetarDocumentoAuxiliarPrevisao(this DocumentoAuxiliarPrevisaoConversao documentoAuxiliarPrevisaoConversao, Movimentacao movimentacao)
        {
            // When InformacaoOrdemServico is null, the null-conditional yields null and
            // DataHoraEmissao is used. The same fallback applies if it yields no DataHoraPrevisao.
            documentoAuxiliarPrevisaoConversao.SetarDocumentoAuxiliarPrevisao(movimentacao.InformacaoOrdemServico?.DataHoraPrevisao ?? movimentacao.DataHoraEmissao);
        }
    }
}
