/*
 * Projects a movement's NFe identification and its referenced documents into an electronic fiscal
 * document conversion. The public method sets the main fields and adds every authorized download
 * person. It then hands the movement's Referenciadas to helpers, each filtering by concrete
 * subtype. A producer-rural note, coupons and an access key are each added through their own
 * Adicionar call. For the note and the access key only the first match is used. Every coupon is
 * added.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Referenciadas;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base
{
    public static class DocumentoFiscalEletronicoProjection
    {
        public static void ProjetarDocumentoFiscalEletronico(this DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao,
                                                             Movimentacao movimentacao)
        {
            var identificacaoNfeMovimentacao = movimentacao.IdentificacaoNfe;

            // Enum fields are sent as their names. The last argument is always an empty string
            // here.
            documentoFiscalEletronicoConversao.SetarDocumentoFiscalEletronico(
                identificacaoNfeMovimentacao.TipoImpressaoDanfe.GetNameEnum(),
                identificacaoNfeMovimentacao.IndicadorPresencaComprador.GetNameEnum(),
                identificacaoNfeMovimentacao.IeSubstitutoTributario,
                identificacaoNfeMovimentacao.IndicadorOperacaoConsumidor.GetNameEnum(),
                string.Empty);

            // Each person's NumeroDocumento is added in list order. No check for repeats is made,
            // so duplicates are forwarded as they are.
            foreach (var pessoa in identificacaoNfeMovimentacao.PessoasDownloadsNfe)
            {
                documentoFiscalEletronicoConversao.AdicionarPessoaAutorizadaObterXmlNfe(pessoa.NumeroDocumento);
            }

            // Referenciadas is passed unfiltered. Each helper below picks out its own subtype with
            // OfType.
            SetarDocumentoFiscalReferenciado(documentoFiscalEletronicoConversao, movimentacao.Referenciadas);
        }

        private static void SetarDocumentoFiscalReferenciado(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, IEnumerable<Referenciada> referenciadas)
        {
            // FirstOrDefault keeps only one NfpReferenciada. If there are none, it yields null,
            // and the helper returns without adding anything.
            SetarDocumentoFiscalReferenciadoNotaFiscalProdutorRural(documentoFiscalEletronicoConversao, referenciadas.OfType<NfpReferenciada>().FirstOrDefault());

            // Unlike the other two, every CupomFiscalReferenciado is forwarded. An empty sequence
            // adds nothing.
            SetarDocumentoFiscalReferenciadoCupomFiscal(documentoFiscalEletronicoConversao, referenciadas.OfType<CupomFiscalReferenciado>());

            SetarDocumentoFiscalReferenciadoChaveDeAcesso(documentoFiscalEletronicoConversao, referenciadas.OfType<ChaveAcessoReferenciada>().FirstOrDefault());
        }

        private static void SetarDocumentoFiscalReferenciadoNotaFiscalProdutorRural(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, NfpReferenciada nfpReferenciada)
        {
            if (nfpReferenciada.IsNull()) return;

            // Only the month and year of AnoMesEmissao are used, so its day and time have no
            // effect.
            var mesEmissao = nfpReferenciada.AnoMesEmissao.Month;

            var anoEmissao = nfpReferenciada.AnoMesEmissao.Year;

            // The UF code is the Key of the first entry stored under SiglaUf. If that collection
            // is empty, FirstOrDefault gives a default pair whose Key is not positive.
            var ufCodigoIbge = InformacaoPadrao.Ufs[nfpReferenciada.SiglaUf].FirstOrDefault().Key;

            // A non-positive code falls back to the selected company's UF code. For example, a
            // lookup key of 0 sends UfCodigoIbgeEmpresaSelecionada instead.
            documentoFiscalEletronicoConversao.AdicionarNotaFiscalProdutorRuralReferenciado(
                            ufCodigoIbge > 0 ? ufCodigoIbge : InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada,
                            mesEmissao,
                            anoEmissao,
                            nfpReferenciada.Serie,
                            nfpReferenciada.Numero,
                            string.Empty,
                            nfpReferenciada.Cpf,
                            nfpReferenciada.Ie,
                            nfpReferenciada.Modelo,
                            nfpReferenciada.ChaveAcesso);
        }

        private static void SetarDocumentoFiscalReferenciadoCupomFiscal(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao,
                                                                       IEnumerable<CupomFiscalReferenciado> cuponsReferenciados)
        {
            foreach (var cupom in cuponsReferenciados)
            {
                documentoFiscalEletronicoConversao.AdicionarCupomFiscalReferenciado(cupom.NumeroCupomFiscal);
            }
        }

        private static void SetarDocumentoFiscalReferenciadoChaveDeAcesso(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, ChaveAcessoReferenciada chaveAcessoReferenciada)
        {
            if (chaveAcessoReferenciada.IsNull()) return;

            // The second argument is always 0 for referenced access keys.
            documentoFiscalEletronicoConversao.AdicionarChaveAcessoReferenciado(chaveAcessoReferenciada.ChaveAcesso, 0);
        }
    }
}
