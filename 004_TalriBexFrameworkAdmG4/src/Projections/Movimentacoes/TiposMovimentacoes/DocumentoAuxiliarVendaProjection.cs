/*
 * Builds a DocumentoAuxiliarVendaConversao from a Movimentacao. CriarDav creates an empty
 * conversion object, passes the same movimentacao through four projection steps in a fixed
 * sequence, and returns the filled object.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class DocumentoAuxiliarVendaProjection
    {
        public static DocumentoAuxiliarVendaConversao CriarDav(this Movimentacao movimentacao)
        {
            var documentoAuxiliarVendaConversao = new DocumentoAuxiliarVendaConversao();
            documentoAuxiliarVendaConversao.ProjetarMovimentacao(movimentacao);
            documentoAuxiliarVendaConversao.ProjetarDocumentoAuxiliar(movimentacao);
            documentoAuxiliarVendaConversao.ProjetarDocumentoAuxiliarPrevisao(movimentacao);
            // The sale-specific step runs last, after the generic movimentacao, auxiliary-document
            // and forecast projections.
            documentoAuxiliarVendaConversao.ProjetarDocumentoAuxiliarVendaBase(movimentacao);
            return documentoAuxiliarVendaConversao;
        }
    }
}
