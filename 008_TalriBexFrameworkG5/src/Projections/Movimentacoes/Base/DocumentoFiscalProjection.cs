/*
 * Fills a DocumentoFiscalConversao with the model, the series and the LivroFiscal observation of a
 * movement's fiscal document. It then adds the ids of the referenced movements that this level of
 * the document keeps.
 */
using System.Linq;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.Base
{
    public static class DocumentoFiscalProjection
    {

        public static void ProjetarDocumentoFiscal(this DocumentoFiscalConversao documentoFiscalConversao, Movimentacao movimentacao)
        {
            var documentoFiscal = movimentacao.MovimentacaoDocumentoFiscal;
            var observacao = ObservacaoProjection.ObterObservacao(documentoFiscal.MovimentacoesObservacao,
                TipoObservacao.LivroFiscal);
            documentoFiscalConversao.SetarDocumentoFiscal(documentoFiscal.Modelo, documentoFiscal.Serie, observacao);
            SetarMovimentacaoReferenciada(documentoFiscalConversao, movimentacao.MovimentacoesReferenciadas);
        }

        private static void SetarMovimentacaoReferenciada(DocumentoFiscalConversao documentoFiscalConversao, System.Collections.Generic.IEnumerable<MovimentacaoReferenciada> referenciadas)
        {
            // Only producer-rural notes and plain NotaFiscalEletronica references are excluded.
            // Cupom fiscal, VendasNf1EModelo4 and Modelo55 complementar references therefore reach
            // this list as well as the electronic projection's handlers.
            var referenciadasDocumentoFiscal = referenciadas.Where(r => r.TipoMovimentacaoReferenciada != TipoMovimentacaoReferenciada.NotaFiscalProdutorRural &&
            r.TipoMovimentacaoReferenciada != TipoMovimentacaoReferenciada.NotaFiscalEletronica);
            foreach (var referenciada in referenciadasDocumentoFiscal)
            {
                documentoFiscalConversao
                    .AdicionarMovimentacaoReferenciada(referenciada
                        .MovimentacaoDocumentoReferenciado.MovimentacaoId);
            }
        }
    }
}
