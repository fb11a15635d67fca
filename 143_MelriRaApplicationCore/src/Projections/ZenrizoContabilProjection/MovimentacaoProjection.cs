/*
 * Turns a DocumentoFiscal into a MovimentacaoZenrizoContabil, attaching its XML as Base64. Morfar
 * derives the access key and asks RetornarXml for the main XML. For a cancelled document it makes
 * a second call for the cancellation XML. RetornarXml chooses the source by Tipo: folders resolved
 * by a GeradorArquivos built from the issuer's CNPJ, or XML text stored on a
 * CupomFiscalEletronico. Any exception inside Morfar is logged and yields null, so callers must
 * expect null results.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil.Classes;
using System;
using System.IO;



namespace MelriRa.Application.Core.Projections.ZenrizoContabilProjection
{
    public static class MovimentacaoProjection
    {
        public static MovimentacaoZenrizoContabil Morfar(this DocumentoFiscal notaFiscal, string empresaRelacionada, PadraoNfse padraoNfse)
        {
            try
            {
                // The key is reduced to digits once and reused both for the file lookups and for
                // the ChaveAcesso sent.
                var chave = notaFiscal.ObterChaveAcesso().ApenasNumeros();

                var xml = RetornarXml(notaFiscal, chave, padraoNfse, false);

                // Stays empty unless the document is cancelled, so FileCancelamento then receives
                // the encoding of an empty string.
                var xmlCancelamento = "";

                if (notaFiscal.Situacao is Cancelado)
                    xmlCancelamento = RetornarXml(notaFiscal, chave, padraoNfse, true);

                // DataEmitido uses DataHoraEntradaSaida for a NotaFiscalCompra and DataHoraEmissao
                // otherwise. Natureza falls back to "Venda" when the NaturezaOperacao chain yields
                // null. TipoNfe is 0 for NotaFiscalCompra and NotaFiscalEletronicaEntrada and 1
                // for every other type. XmlEncontrado reflects only the main XML.
                return MovimentacaoZenrizoContabil.Criar()
                    .ComNumero(notaFiscal.Numero)
                    .ComDataEmitido(notaFiscal.Is<NotaFiscalCompra>() ? notaFiscal.To<NotaFiscalCompra>().DataHoraEntradaSaida : notaFiscal.DataHoraEmissao)
                    .ComSerie(notaFiscal.Serie)
                    .ComModelo(notaFiscal.Modelo.Modelo)
                    .ComNatureza(notaFiscal.To<NotaFiscal>()?.NaturezaOperacao?.Descricao ?? "Venda")
                    .ComChaveAcesso(chave)
                    .ComSituacao(notaFiscal.Situacao.Descricao)
                    .ComValor(notaFiscal.Total)
                    .ComFile(xml.CodificarStringParaBase64())
                    .ComFileCancelamento(xmlCancelamento.CodificarStringParaBase64())
                    .ComTipoNfe(notaFiscal.Is<NotaFiscalCompra>() || notaFiscal.Is<NotaFiscalEletronicaEntrada>() ? 0 : 1)
                    .ComXmlEncontrado(!xml.IsNullOrEmpty())
                    .ComReferencia(notaFiscal.Id.ToString())
                    .ComEmpresaRelacionada(empresaRelacionada);
            }
            catch (Exception ex)
            {
                // Logs the document Id and message and returns null instead of rethrowing.
                ZenrizoContabilLog.CriarLog($"Movimentacao: {notaFiscal.Id}: {ex.Message}", true);
                return null;
            }
        }

        /// <summary>
        /// cancelado only changes the result for the four DF-e tipos of a cancelled document. With
        /// false it reads the authorization XML kept in the cancellation folder, and with true the
        /// cancellation XML. Tipos not listed, and NFS-e files that are not found, return null.
        /// </summary>
        private static string RetornarXml(DocumentoFiscal notaFiscal, string chaveAcesso, PadraoNfse padraoNfse, bool cancelado)
        {
            var geradorXml = new GeradorArquivos(notaFiscal.Empresa.Cnpj);

            switch (notaFiscal.Tipo)
            {
                case TipoMovimentacao.NotaFiscalServico:
                case TipoMovimentacao.NotaFiscalEletronica:
                case TipoMovimentacao.NotaFiscalEletronicaEntrada:
                case TipoMovimentacao.CupomFiscalEletronico:
                    {
                        var xml = notaFiscal.Situacao is Cancelado
                                    ? (!cancelado
                                        ? geradorXml.ObterXmlAutorizacaoPastaCancelamento(chaveAcesso.ExtrairChaveDfe()) ?? string.Empty
                                        : geradorXml.ObterXmlPastaCancelamento(chaveAcesso.ExtrairChaveDfe()) ?? string.Empty)
                                    : geradorXml.ObterXmlPastaAutorizado(chaveAcesso.ExtrairChaveDfe()) ?? string.Empty;

                        // When no file is found for a CupomFiscalEletronico, the XML stored on the
                        // entity is used instead. The choice here depends on Situacao, not on
                        // cancelado, so for a cancelled cupom both calls return
                        // XmlTextoCancelamento.
                        if (string.IsNullOrEmpty(xml) && notaFiscal.Tipo == TipoMovimentacao.CupomFiscalEletronico)
                        {
                            xml = notaFiscal.Situacao is Cancelado
                                ? notaFiscal.To<CupomFiscalEletronico>().XmlTextoCancelamento
                                : notaFiscal.To<CupomFiscalEletronico>().XmlTexto;
                        }

                        return xml;
                    }
                case TipoMovimentacao.NotaFiscalEntrada:
                    // Entry notes are found by the digit-only key together with the
                    // NotaFiscalCompra's DataHoraEntradaSaida.
                    return geradorXml.ObterXmlPastaXmlNotasDeEntrada(chaveAcesso.ApenasNumeros(),
                            notaFiscal.To<NotaFiscalCompra>().DataHoraEntradaSaida);

                case TipoMovimentacao.NotaFiscalServicoEletronica:
                    {
                        // Under Infisc and CampoGrandeMs the file is named by the
                        // NotaFiscalServico ChaveAcesso, and under other patterns by Numero. For
                        // example, Numero 123 gives base name 123.
                        var numero = padraoNfse == PadraoNfse.Infisc || padraoNfse == PadraoNfse.CampoGrandeMs
                            ? notaFiscal.To<NotaFiscalServico>()?.ChaveAcesso
                            : notaFiscal.Numero.ToString();

                        // The folder depends on the situation and on the emission year and month
                        // formatted as yyyyMM, so a March emission gives a name ending in 03.
                        var caminho =
                            notaFiscal.Situacao is Cancelado
                                    ? geradorXml.ObterPastaCanceladasAnoMes(TipoDocumento.Nfse, notaFiscal.DataHoraEmissao.ToString("yyyyMM"))
                                    : geradorXml.ObterPastaAutorizadosAnoMes(TipoDocumento.Nfse, notaFiscal.DataHoraEmissao.ToString("yyyyMM"));

                        // A cancelled file is named numero-canc.xml except under Belem6, which
                        // keeps numero.xml. The cancelado argument is not read in this branch, so
                        // for a cancelled NFS-e both calls from Morfar read the same file.
                        var arquivoXml = notaFiscal.Situacao is Cancelado
                            ? (padraoNfse == PadraoNfse.Belem6 ? numero + ".xml" : numero + "-canc.xml")
                            : numero + ".xml";

                        var path = Path.Combine(caminho, arquivoXml);

                        // A missing file breaks out of the switch to the null return, which Morfar
                        // reports as XmlEncontrado false.
                        if (File.Exists(path))
                            return path.XmlToString();

                        break;
                    }

            }

            return null;
        }
    }
}
