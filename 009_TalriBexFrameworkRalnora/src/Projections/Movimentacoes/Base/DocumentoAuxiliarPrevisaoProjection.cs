/*
 * Adds an extension method on DocumentoAuxiliarPrevisaoConversao that takes a Movimentacao and, as
 * its body stands, changes nothing on either object.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base
{
    public static class DocumentoAuxiliarPrevisaoProjection
    {
        public static void ProjetarDocumentoAuxiliarPrevisao(this DocumentoAuxiliarPrevisaoConversao documentoAuxiliarPrevisaoConversao, Movimentacao movimentacao)
        {

        }
    }
}
