/*
 * Copies the electronic invoice data of a Movimentacao into a DocumentoFiscalEletronicoConversao,
 * as an extension method on the conversion object. The public method first writes the NFe
 * identification fields and the observation, then adds every person allowed to download the XML.
 * It then passes the referenced movements on to SetarDocumentoFiscalReferenciado. That method
 * splits them by reference type into three private handlers, and each handler calls its own
 * Adicionar method on the same conversion object.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.Base
{
    public static class DocumentoFiscalEletronicoProjection
    {
        public static void ProjetarDocumentoFiscalEletronico(this DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, Movimentacao movimentacao)
        {
            var documentoFiscal = movimentacao.MovimentacaoDocumentoFiscal;
            var nfe = documentoFiscal.MovimentacaoIdentificacaoNfe;
            // The three enum-typed NFe indicators are passed as their enum names through
            // GetNameEnum. Only the observation tagged TipoObservacao.FisicoNotaFiscal is used
            // here, while the base fiscal document projection uses LivroFiscal.
            documentoFiscalEletronicoConversao.SetarDocumentoFiscalEletronico(
                nfe.TipoImpressaoDanfe.GetNameEnum(), 
                nfe.IndicadorPresencaComprador.GetNameEnum(), 
                nfe.IeSubstitutoTributario,
                nfe.IndicadorOperacaoConsumidor.GetNameEnum(),
                ObservacaoProjection.ObterObservacao(documentoFiscal.MovimentacoesObservacao, TipoObservacao.FisicoNotaFiscal)
                );
            // Each entry is added by its NumeroDocumento alone, so an empty list simply leaves the
            // conversion with no authorized downloaders.
            foreach (var pessoaDownloadNfe in nfe.MovimentacoesPessoaDownloadNfe)
            {
                documentoFiscalEletronicoConversao.AdicionarPessoaAutorizadaObterXmlNfe(pessoaDownloadNfe.NumeroDocumento);
            }
            SetarDocumentoFiscalReferenciado(documentoFiscalEletronicoConversao, movimentacao.MovimentacoesReferenciadas);
        }

        /// <summary>
        /// Each filter is materialized with ToList before it is handed on, so the source sequence
        /// is enumerated once per bucket. Types outside the three buckets are not forwarded by this
        /// projection. The key-based bucket groups NotaFiscalEletronica, VendasNf1EModelo4 and
        /// NotaFiscalModelo55Complementar.
        /// </summary>
        private static void SetarDocumentoFiscalReferenciado(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, System.Collections.Generic.IEnumerable<MovimentacaoReferenciada> referenciadas)
        {
            SetarDocumentoFiscalReferenciadoNotaFiscalProdutorRural(documentoFiscalEletronicoConversao,
            referenciadas.Where(r => r.TipoMovimentacaoReferenciada == TipoMovimentacaoReferenciada.NotaFiscalProdutorRural).ToList());
            SetarDocumentoFiscalReferenciadoCupomFiscal(documentoFiscalEletronicoConversao,
                referenciadas.Where(r => r.TipoMovimentacaoReferenciada == TipoMovimentacaoReferenciada.CupomFiscal)
                    .ToList());
            SetarDocumentoFiscalReferenciadoChaveDeAcesso(documentoFiscalEletronicoConversao,
                referenciadas.Where(r => r.TipoMovimentacaoReferenciada == TipoMovimentacaoReferenciada.NotaFiscalEletronica
                || r.TipoMovimentacaoReferenciada == TipoMovimentacaoReferenciada.VendasNf1EModelo4
                || r.TipoMovimentacaoReferenciada == TipoMovimentacaoReferenciada.NotaFiscalModelo55Complementar)
                .ToList());
        }

        private static void SetarDocumentoFiscalReferenciadoNotaFiscalProdutorRural(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, System.Collections.Generic.IEnumerable<MovimentacaoReferenciada> referenciadas)
        {
            foreach (var referenciada in referenciadas)
            {
                var nsp = referenciada.MovimentacaoNfp;
                // AnoMesEmissao is read as text laid out month first, then year. For example, 1123
                // becomes "1123", so ano is "23" and 23, and mes is "11" and 11. The text needs at
                // least four characters for both Substring calls to succeed.
                var ano = nsp.AnoMesEmissao.ToString()
                    .Substring(2, 2).ToInt();
                var mes = nsp.AnoMesEmissao.ToString()
                    .Substring(0, 2).ToInt();
                // The producer note fields come from MovimentacaoNfp, but the access key comes
                // from the reference record itself.
                documentoFiscalEletronicoConversao.AdicionarNotaFiscalProdutorRuralReferenciado(nsp.CodigoUf,
                    ano, mes,
                    nsp.Serie,
                    nsp.Numero.ToString(),
                    nsp.Cnpj,
                    nsp.Cpf, nsp.InscricaoEstadual,
                    nsp.Modelo,
                    referenciada.ChaveDeAcesso);
            }
        }

        private static void SetarDocumentoFiscalReferenciadoCupomFiscal(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, System.Collections.Generic.IEnumerable<MovimentacaoReferenciada> referenciadas)
        {
            // A fiscal coupon reference carries only the referenced movement's id, with no access
            // key.
            foreach (var referenciada in referenciadas)
            {
                documentoFiscalEletronicoConversao
                    .AdicionarCupomFiscalReferenciado(referenciada
                        .MovimentacaoDocumentoReferenciado.MovimentacaoId);
            }
        }

        private static void SetarDocumentoFiscalReferenciadoChaveDeAcesso(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, System.Collections.Generic.IEnumerable<MovimentacaoReferenciada> referenciadas)
        {
            // Key-based references send both the stored access key and the referenced movement's
            // id.
            foreach (var referenciada in referenciadas)
            {
                documentoFiscalEletronicoConversao.AdicionarChaveAcessoReferenciado(
                    referenciada.ChaveDeAcesso,
                    referenciada
                        .MovimentacaoDocumentoReferenciado.MovimentacaoId);
            }
        }
    }
}
