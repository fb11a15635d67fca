/*
 * An extension that fills a DocumentoAuxiliarConversao from a Movimentacao in one call. It passes
 * ModalidadeFrete as its GetNameEnum name, then TotalSeguro and Observacao.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.Base
{
    public static class DocumentoAuxiliarProjection
    {
        public static void ProjetarDocumentoAuxiliar(this DocumentoAuxiliarConversao documentoAuxiliarConversao,
            Movimentacao movimentacao)
        {
            documentoAuxiliarConversao.SetarDocumentoAuxiliar(movimentacao.ModalidadeFrete.GetNameEnum(),
                movimentacao.TotalSeguro, movimentacao.Observacao);
        }
    }
}
