/*
 * Fills the carrier and seller history of a DocumentoAuxiliarVendaBaseConversao from a
 * Movimentacao. The public extension runs two private steps, carrier first and then seller; each
 * reads IdPessoa, Nome and the Classificacao enum name from its person and hands them to the
 * matching setter.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base
{
    public static class DocumentoAuxiliarVendaBaseProjection
    {
        public static void ProjetarDocumentoAuxiliarVendaBase(this DocumentoAuxiliarVendaBaseConversao documentoAuxiliarVendaBaseConversao, Movimentacao movimentacao)
        {
            SetarDocumentoAuxiliarVendaBaseTransportadoraHistorico(documentoAuxiliarVendaBaseConversao, movimentacao);
            SetarDocumentoAuxiliarVendaBaseVendedorHistorico(documentoAuxiliarVendaBaseConversao, movimentacao);
        }

        private static void SetarDocumentoAuxiliarVendaBaseTransportadoraHistorico(DocumentoAuxiliarVendaBaseConversao documentoAuxiliarVendaBaseConversao, Movimentacao movimentacao)
        {
            // A movement without a carrier leaves the carrier unset instead of failing on the
            // member access below.
            if (movimentacao.Transportadora.IsNull())
            {
                return;
            }

            documentoAuxiliarVendaBaseConversao.SetarTransportadora(movimentacao.Transportadora.IdPessoa, movimentacao.Transportadora.Nome, movimentacao.Transportadora.Classificacao.GetNameEnum());
        }

        private static void SetarDocumentoAuxiliarVendaBaseVendedorHistorico(DocumentoAuxiliarVendaBaseConversao documentoAuxiliarVendaBaseConversao, Movimentacao movimentacao)
        {
            // Same guard for the seller: when there is no seller, SetarVendedor is not called.
            if (movimentacao.Vendedor.IsNull())
            {
                return;
            }

            documentoAuxiliarVendaBaseConversao.SetarVendedor(movimentacao.Vendedor.IdPessoa, movimentacao.Vendedor.Nome, movimentacao.Vendedor.Classificacao.GetNameEnum());
        }
    }
}
