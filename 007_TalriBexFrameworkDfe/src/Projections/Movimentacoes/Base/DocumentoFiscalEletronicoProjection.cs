/*
 * Copies the Nfe-related data of a Movimentacao into a DocumentoFiscalEletronicoConversao. The
 * public extension first registers every DownloadsXmls entry, then sets the fields read from
 * movimentacao.Nfe, and last hands DocumentosReferenciados to private helpers. Those helpers split
 * the list by runtime type: only the first NfpReferenciada and the first ChaveAcessoReferenciada
 * are used, while every CupomFiscalReferenciado is added. When no NfpReferenciada or
 * ChaveAcessoReferenciada is found, that step is skipped without error.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Referenciadas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.Base
{
    public static class DocumentoFiscalEletronicoProjection
    {
        public static void ProjetarDocumentoFiscalEletronico(
            this DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao,
            Movimentacao movimentacao)
        {
            var identificacaoNfe = movimentacao.Nfe;
            // Passes each DownloadsXmls Documento to AdicionarPessoaAutorizadaObterXmlNfe in list
            // order; an empty list adds nothing.
            foreach (var item in movimentacao.DownloadsXmls)
            {
                documentoFiscalEletronicoConversao.AdicionarPessoaAutorizadaObterXmlNfe(item.Documento);
            }

            // Enum fields go over as names through GetNameEnum, and the last argument is always an
            // empty string.
            documentoFiscalEletronicoConversao.SetarDocumentoFiscalEletronico(
                identificacaoNfe.TipoImpressaoDanfe.GetNameEnum(),
                identificacaoNfe.IndicadorPresencaComprador.GetNameEnum(),
                identificacaoNfe.IeSubstitutoTributario,
                identificacaoNfe.IndicadorOperacaoConsumidor.GetNameEnum(),
                string.Empty);
            SetarDocumentoFiscalReferenciado(documentoFiscalEletronicoConversao, movimentacao.DocumentosReferenciados);
        }

        private static void SetarDocumentoFiscalReferenciado(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, IEnumerable<IReferenciado> referenciadas)
        {
            // OfType drops null elements, so a null entry in the list reaches no helper.
            // FirstOrDefault yields null when no element of that type exists, and the helpers
            // check for that.
            SetarDocumentoFiscalReferenciadoNotaFiscalProdutorRural(documentoFiscalEletronicoConversao, referenciadas.OfType<NfpReferenciada>().FirstOrDefault());
            SetarDocumentoFiscalReferenciadoCupomFiscal(documentoFiscalEletronicoConversao, referenciadas.OfType<CupomFiscalReferenciado>());
            SetarDocumentoFiscalReferenciadoChaveDeAcesso(documentoFiscalEletronicoConversao, referenciadas.OfType<ChaveAcessoReferenciada>().FirstOrDefault());
        }

        private static void SetarDocumentoFiscalReferenciadoNotaFiscalProdutorRural(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, NfpReferenciada nfpReferenciada)
        {
            if (nfpReferenciada.IsNull())
            {
                return;
            }

            // AnoMesEmissao is read as digit text, with the year in the first two characters and
            // the month in the next two. For 2403, ano comes from "24" and mes from "03". Text
            // shorter than four characters makes Substring throw.
            int mes = nfpReferenciada.AnoMesEmissao.ToString().Substring(2, 2).ToInt();
            int ano = nfpReferenciada.AnoMesEmissao.ToString().Substring(0, 2).ToInt();

            documentoFiscalEletronicoConversao.AdicionarNotaFiscalProdutorRuralReferenciado(
                nfpReferenciada.UfCodigoIbge, mes, ano, nfpReferenciada.Serie, nfpReferenciada.Numero, string.Empty,
                nfpReferenciada.Cpf, nfpReferenciada.Ie, nfpReferenciada.Modelo, nfpReferenciada.ChaveAcesso);
        }

        private static void SetarDocumentoFiscalReferenciadoCupomFiscal(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, IEnumerable<CupomFiscalReferenciado> cuponsReferenciados)
        {
            foreach (var item in cuponsReferenciados)
            {
                documentoFiscalEletronicoConversao.AdicionarCupomFiscalReferenciado(item.NumeroEcf, item.NumeroCoo);
            }
        }

        private static void SetarDocumentoFiscalReferenciadoChaveDeAcesso(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, ChaveAcessoReferenciada chaveAcessoReferenciada)
        {
            if (chaveAcessoReferenciada.IsNull())
            {
                return;
            }

            documentoFiscalEletronicoConversao.AdicionarChaveAcessoReferenciado(chaveAcessoReferenciada.ChaveAcesso, 0);
        }
    }
}
