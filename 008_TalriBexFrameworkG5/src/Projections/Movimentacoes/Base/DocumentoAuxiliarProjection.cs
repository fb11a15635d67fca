/*
 * Copies the freight modality, the insurance total and the print observation from a Movimentacao
 * into a DocumentoAuxiliarConversao in one SetarDocumentoAuxiliar call.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.Base
{
    public static class DocumentoAuxiliarProjection
    {
        public static void ProjetarDocumentoAuxiliar(this DocumentoAuxiliarConversao documentoAuxiliarConversao, Movimentacao movimentacao)
        {
            var totalizoes = movimentacao.MovimentacaoTotalizacao;
            // ObterObservacao gives an empty string when there is no Impressao observation, so the
            // setter gets text rather than null.
            var observacaoImpressao = movimentacao.MovimentacaoDocumentoFiscal.MovimentacoesObservacao.ObterObservacao(ServiceG5.Types.TipoObservacao.Impressao);

            // A missing ModalidadeFrete becomes the name of SemFrete.
            documentoAuxiliarConversao.SetarDocumentoAuxiliar(movimentacao.ModalidadeFrete?.GetNameEnum() ?? ServiceG5.Types.ModalidadeFrete.SemFrete.GetNameEnum(), totalizoes.TotalSeguro, observacaoImpressao);
        }
    }
}
