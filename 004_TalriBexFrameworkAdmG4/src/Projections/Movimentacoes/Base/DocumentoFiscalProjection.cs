/*
 * Sets the model, series and imported-documents observation on a fiscal document conversion. It
 * then adds one referenced movement per referenced auxiliary document.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Referenciadas;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base
{
    public static class DocumentoFiscalProjection
    {
        public static void ProjetarDocumentoFiscal(this DocumentoFiscalConversao documentoFiscalConversao, Movimentacao movimentacao)
        {
            documentoFiscalConversao.SetarDocumentoFiscal(
                movimentacao.Modelo,
                movimentacao.Serie,
                movimentacao.ObservacaoDocumentosImportados);

            SetarMovimentacaoReferenciada(documentoFiscalConversao, movimentacao.Referenciadas);
        }

        private static void SetarMovimentacaoReferenciada(DocumentoFiscalConversao documentoFiscalConversao, IEnumerable<Referenciada> referenciadas)
        {
            // A null list adds no references, but SetarDocumentoFiscal has already run by this
            // point.
            if (referenciadas == null) return;

            // Other Referenciada subtypes are ignored. Each auxiliary reference's
            // NumeroDocumentoAuxiliar is added in sequence order.
            var documentosAuxiliaresReferenciados = referenciadas.OfType<DocumentoAuxiliarReferenciado>();

            foreach (var referenciadaAuxiliar in documentosAuxiliaresReferenciados)
            {
                documentoFiscalConversao.AdicionarMovimentacaoReferenciada(referenciadaAuxiliar.NumeroDocumentoAuxiliar);
            }
        }
    }
}
