/*
 * Copies a movement's freight mode (as its enum name), insurance total and notes into a
 * DocumentoAuxiliarConversao through one SetarDocumentoAuxiliar call, as an extension method the
 * document-type projections invoke.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base
{
    public static class DocumentoAuxiliarProjection
    {
        public static void ProjetarDocumentoAuxiliar(this DocumentoAuxiliarConversao documentoAuxiliarConversao, Movimentacao movimentacao)
        {
            documentoAuxiliarConversao.SetarDocumentoAuxiliar(movimentacao.ModalidadeFrete.GetNameEnum(), movimentacao.TotalSeguro, movimentacao.Observacao);
        }
    }
}
