/*
 * Fills the carrier and the salesperson of a sales-base auxiliary document conversion from a
 * movement's person history entries. Each of the two helpers is independent, and each does nothing
 * when its person is absent.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base
{
    public static class DocumentoAuxiliarVendaBaseProjection
    {
        public static void ProjetarDocumentoAuxiliarVendaBase(this DocumentoAuxiliarVendaBaseConversao documentoAuxiliarVendaBaseConversao, Movimentacao movimentacao)
        {
            // The carrier and the salesperson are set through separate setters, so either can be
            // present without the other.
            SetarDocumentoAuxiliarVendaBaseTransportadoraHistorico(documentoAuxiliarVendaBaseConversao, movimentacao);

            SetarDocumentoAuxiliarVendaBaseVendedorHistorico(documentoAuxiliarVendaBaseConversao, movimentacao);
        }

        private static void SetarDocumentoAuxiliarVendaBaseTransportadoraHistorico(DocumentoAuxiliarVendaBaseConversao documentoAuxiliarVendaBaseConversao, Movimentacao movimentacao)
        {
            // A missing carrier leaves the conversion's carrier untouched rather than clearing it.
            if (movimentacao.Transportadora.IsNull()) return;

            // The person code, the name and the enum name of Classificacao are forwarded.
            documentoAuxiliarVendaBaseConversao.SetarTransportadora(
                movimentacao.Transportadora.CodigoPessoa,
                movimentacao.Transportadora.Nome,
                movimentacao.Transportadora.Classificacao.GetNameEnum());
        }

        private static void SetarDocumentoAuxiliarVendaBaseVendedorHistorico(DocumentoAuxiliarVendaBaseConversao documentoAuxiliarVendaBaseConversao, Movimentacao movimentacao)
        {
            // A missing salesperson is skipped in the same way, with no default value set.
            if (movimentacao.Vendedor.IsNull()) return;

            documentoAuxiliarVendaBaseConversao.SetarVendedor(
                movimentacao.Vendedor.CodigoPessoa,
                movimentacao.Vendedor.Nome,
                movimentacao.Vendedor.Classificacao.GetNameEnum());
        }
    }
}
