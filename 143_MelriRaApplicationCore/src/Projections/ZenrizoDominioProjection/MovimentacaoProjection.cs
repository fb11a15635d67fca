/*
 * Builds a MovimentacaoZenrizoDominio record for one fiscal document, including its XML text and
 * file name when they can be found. Morfar turns the access key into digits only, once. It passes
 * that key and the NFS-e layout to RetornarXml and RetornarNomeArquivo. Both helpers create a
 * GeradorArquivos for the company's CNPJ and branch on the document type. Any exception while
 * building is logged and turned into a null result.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoDominio;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoDominio.Classes;
using System;
using System.IO;

namespace MelriRa.Application.Core.Projections.ZenrizoDominioProjection
{
    public static class MovimentacaoProjection
    {
        public static MovimentacaoZenrizoDominio Morfar(this DocumentoFiscal notaFiscal, PadraoNfse padraoNfse)
        {
            try
            {
                var chaveAcesso = notaFiscal.ObterChaveAcesso().ApenasNumeros();

                var xml = RetornarXml(notaFiscal, chaveAcesso, padraoNfse);

                // Purchase notes are dated by their entry/exit time and get type 0; every other
                // document is dated by its issue time and gets type 1. The nature falls back to
                // "Venda" when it cannot be read, and XmlEncontrado is true only for non-empty
                // XML.
                return MovimentacaoZenrizoDominio.Criar()
                    .ComNumero(notaFiscal.Numero)
                    .ComDataEmitido((notaFiscal.Is<NotaFiscalCompra>() ? notaFiscal.To<NotaFiscalCompra>().DataHoraEntradaSaida : notaFiscal.DataHoraEmissao))
                    .ComSerie(notaFiscal.Serie)
                    .ComModelo(notaFiscal.Modelo.Modelo)
                    .ComNatureza(notaFiscal.To<NotaFiscal>()?.NaturezaOperacao?.Descricao ?? "Venda")
                    .ComChaveAcesso(chaveAcesso)
                    .ComSituacao(notaFiscal.Situacao.Descricao)
                    .ComValor(notaFiscal.Total)
                    .ComFile(xml)
                    .ComTipoNfe((notaFiscal.Is<NotaFiscalCompra>() ? 0 : 1))
                    .ComXmlEncontrado(!xml.IsNullOrEmpty())
                    .ComNomeArquivo(RetornarNomeArquivo(notaFiscal, chaveAcesso, padraoNfse))
                    .ComReferencia(notaFiscal.Id.ToString());
            }
            catch (Exception ex)
            {
                // The exception is not rethrown: the document Id and the message are logged, and
                // null is returned.
                ZenrizoDominioLog.CriarLog(string.Format("Movimentacao: {0}: {1}", notaFiscal.Id, ex.Message), true);
                return null;
            }
        }

        private static string RetornarXml(DocumentoFiscal notaFiscal, string chaveAcesso, PadraoNfse padraoNfse)
        {
            var geradorArquivos = new GeradorArquivos(notaFiscal.Empresa.Cnpj);

            switch (notaFiscal.Tipo)
            {
                case TipoMovimentacao.NotaFiscalConsumidorEletronica:
                case TipoMovimentacao.CupomFiscal:
                case TipoMovimentacao.CupomFiscalEletronico:
                case TipoMovimentacao.NotaFiscalEletronica:
                    // Sales documents are looked up by the key extracted from the access key. A
                    // cancelled one is read from the cancellation folder and any other from the
                    // authorised folder. A missing file becomes an empty string.
                    var xmlVenda = notaFiscal.Situacao is Cancelado
                        ? geradorArquivos.ObterXmlPastaCancelamento(chaveAcesso.ExtrairChaveDfe()) ?? string.Empty
                        : geradorArquivos.ObterXmlPastaAutorizado(chaveAcesso.ExtrairChaveDfe()) ?? string.Empty;

                    // Only for CupomFiscalEletronico, an empty result falls back to the XML text
                    // stored on the entity. A cancelled coupon uses its cancellation text.
                    xmlVenda = xmlVenda.IsNullOrEmpty() && notaFiscal.Tipo == TipoMovimentacao.CupomFiscalEletronico ?
                        (notaFiscal.Situacao is Cancelado ? notaFiscal.To<CupomFiscalEletronico>().XmlTextoCancelamento : notaFiscal.To<CupomFiscalEletronico>().XmlTexto)
                        : xmlVenda;

                    return xmlVenda;

                case TipoMovimentacao.NotaFiscalCompraEletronica:
                    // Purchase XML is found by the digits-only key together with the entry/exit
                    // date.
                    var xmlEntrada = geradorArquivos.ObterXmlPastaXmlNotasDeEntrada(chaveAcesso.ApenasNumeros(), notaFiscal.To<NotaFiscalCompra>().DataHoraEntradaSaida);
                    return xmlEntrada;

                case TipoMovimentacao.NotaFiscalServico:
                    string chaveAcessoNfse;
                    // Barueri and PortalDigital name their NFS-e files by the service note's
                    // access key; every other layout uses the note number.
                    if (padraoNfse == PadraoNfse.Barueri || padraoNfse == PadraoNfse.PortalDigital)
                        chaveAcessoNfse = notaFiscal.To<NotaFiscalServico>()?.ChaveAcesso;
                    else
                        chaveAcessoNfse = notaFiscal.Numero.ToString();

                    string caminhoPasta;
                    // The folder is chosen by status and by the issue date, written as a
                    // four-digit year followed by a two-digit month.
                    if (notaFiscal.Situacao is Cancelado)
                        caminhoPasta = geradorArquivos.ObterPastaCanceladasAnoMes(TipoDocumento.NFSe, notaFiscal.DataHoraEmissao.ToString("yyyyMM"));
                    else
                        caminhoPasta = geradorArquivos.ObterPastaAutorizadosAnoMes(TipoDocumento.NFSe, notaFiscal.DataHoraEmissao.ToString("yyyyMM"));

                    // A cancelled note gets a "-canc" suffix except under BHISS. So note 123 is
                    // 123-canc.xml when cancelled and 123.xml otherwise, while BHISS uses 123.xml
                    // in both cases.
                    string nomeArquivo = notaFiscal.Situacao is Cancelado ?
                        (padraoNfse == PadraoNfse.BHISS ? $"{chaveAcessoNfse}.xml" : $"{chaveAcessoNfse}-canc.xml") :
                        $"{chaveAcessoNfse}.xml";

                    string caminhoXml = Path.Combine(caminhoPasta, nomeArquivo);

                    // When the file is missing, the switch breaks out and null is returned, as for
                    // any type with no case.
                    if (File.Exists(caminhoXml))
                    {
                        return caminhoXml.XmlToString();
                    }
                    break;
            }
            return null;
        }

        private static string RetornarNomeArquivo(DocumentoFiscal notaFiscal, string chaveAcesso, PadraoNfse padraoNfse)
        {
            var geradorArquivos = new GeradorArquivos(notaFiscal.Empresa.Cnpj);

            switch (notaFiscal.Tipo)
            {
                case TipoMovimentacao.NotaFiscalConsumidorEletronica:
                case TipoMovimentacao.CupomFiscal:
                case TipoMovimentacao.CupomFiscalEletronico:
                case TipoMovimentacao.NotaFiscalEletronica:
                    // Uses the same lookup as RetornarXml for sales, giving the cancellation XML
                    // name for a cancelled document.
                    return notaFiscal.Situacao is Cancelado ? geradorArquivos.ObterNomeXmlCancelamento(chaveAcesso.ExtrairChaveDfe()) ?? string.Empty : geradorArquivos.ObterNomeArquivo(chaveAcesso.ExtrairChaveDfe()) ?? string.Empty;

                case TipoMovimentacao.NotaFiscalServico:
                    string chaveAcessoNfse;

                    if (padraoNfse == PadraoNfse.Barueri || padraoNfse == PadraoNfse.PortalDigital)
                        chaveAcessoNfse = notaFiscal.To<NotaFiscalServico>()?.ChaveAcesso;
                    else
                        chaveAcessoNfse = notaFiscal.Numero.ToString();

                    if (notaFiscal.Situacao is Cancelado)
                    {
                        return padraoNfse == PadraoNfse.BHISS ? $"{chaveAcessoNfse}.xml" : $"{chaveAcessoNfse}-canc.xml";
                    }
                    else
                    {
                        return $"{chaveAcessoNfse}.xml";
                    }

                // NotaFiscalCompraEletronica has no case here, so its file name is null even when
                // RetornarXml finds its XML.
                default:
                    return null;
            }
        }
    }
}
