/*
 * Builds a DocumentoAuxiliarVendaConversao from a Movimentacao. It runs only ProjetarMovimentacao,
 * ProjetarDocumentoAuxiliar, ProjetarDocumentoAuxiliarPrevisao and
 * ProjetarDocumentoAuxiliarVendaBase, in the same order as the DAV-OS projection, and adds no
 * type-specific fields afterwards.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class DocumentoAuxiliarVendaProjection
    {
        public static DocumentoAuxiliarVendaConversao CriarDav(this Movimentacao movimentacao)
        {
            var documentoAuxiliarVendaConversao = new DocumentoAuxiliarVendaConversao();
            documentoAuxiliarVendaConversao.ProjetarMovimentacao(movimentacao);
            documentoAuxiliarVendaConversao.ProjetarDocumentoAuxiliar(movimentacao);
            documentoAuxiliarVendaConversao.ProjetarDocumentoAuxiliarPrevisao(movimentacao);
            documentoAuxiliarVendaConversao.ProjetarDocumentoAuxiliarVendaBase(movimentacao);
            return documentoAuxiliarVendaConversao;
        }
    }
}
