/*
 * Copies a movement's freight mode, insurance total and observation into an auxiliary document
 * conversion in a single setter call.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base
{
    public static class DocumentoAuxiliarProjection
    {
        public static void ProjetarDocumentoAuxiliar(this DocumentoAuxiliarConversao documentoAuxiliarConversao, Movimentacao movimentacao)
        {
            // ModalidadeFrete is passed as its enum name through GetNameEnum, not as a number.
            // TotalSeguro and Observacao are forwarded unchanged.
            documentoAuxiliarConversao.SetarDocumentoAuxiliar(
                movimentacao.ModalidadeFrete.GetNameEnum(),
                movimentacao.TotalSeguro,
                movimentacao.Observacao);
        }
    }
}
