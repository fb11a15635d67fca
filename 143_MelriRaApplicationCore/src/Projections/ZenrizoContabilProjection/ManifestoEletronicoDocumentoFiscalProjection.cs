/*
 * Turns a ManifestoEletronicoDocumentoFiscal into a MovimentacaoZenrizoContabil with its stored
 * XML encoded in Base64. It follows the same path as the ConhecimentoTransporteEletronico
 * projection: load the XML, fill the builder, and log on failure. The caller passes the CpfCnpj
 * used to find the XML instead of it being read from the document. Any error, including a missing
 * XML, is logged against the document Id and returns null.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil;
using Newtonsoft.Json;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil.Classes;

namespace MelriRa.Application.Core.Projections.ZenrizoContabilProjection
{
    public static class ManifestoEletronicoDocumentoFiscalProjection
    {
        public static MovimentacaoZenrizoContabil Morfar(this ManifestoEletronicoDocumentoFiscal manifestoEletronicoDocumentoFiscal, string empresaRelacionada, string cpfCnpjEmpresa)
        {
            try
            {
                var xml = RetornarXml(manifestoEletronicoDocumentoFiscal, cpfCnpjEmpresa);

                // RetornarXml turns a missing file into an empty string, so this throw sends that
                // case to the catch and the log.
                if (xml.IsNullOrEmpty())
                    throw new Exception("Xml não encontrado!");

                return MovimentacaoZenrizoContabil
                    .Criar()
                    .ComNumero(manifestoEletronicoDocumentoFiscal.Numero)
                    .ComDataEmitido(manifestoEletronicoDocumentoFiscal.DataHoraEmissao)
                    .ComSerie(manifestoEletronicoDocumentoFiscal.Serie)
                    .ComModelo("58")
                    .ComNatureza("Natureza")
                    .ComChaveAcesso(manifestoEletronicoDocumentoFiscal.ChaveAcesso)
                    .ComSituacao(manifestoEletronicoDocumentoFiscal.Situacao.Descricao)
                    .ComValor(manifestoEletronicoDocumentoFiscal.ValorCarga)
                    .ComFile(xml.CodificarStringParaBase64())
                    .ComXmlEncontrado(!xml.IsNullOrEmpty())
                    .ComReferencia(manifestoEletronicoDocumentoFiscal.Id.ToString())
                    .ComEmpresaRelacionada(empresaRelacionada);
            }
            catch (Exception exception)
            {
                ZenrizoContabilLog.CriarLog($"Movimentacao: {manifestoEletronicoDocumentoFiscal.Id}: {exception.Message}", true);
                return null;
            }
        }

        private static string RetornarXml(ManifestoEletronicoDocumentoFiscal mdfe, string cpfCnpjEmpresa)
        {
            var geradorArquivos = new GeradorArquivos(cpfCnpjEmpresa);

            // Cancelado reads through ObterXmlPastaCancelamento and any other situation through
            // ObterXmlPastaAutorizado. A null from either becomes an empty string, which Morfar
            // treats as missing.
            return mdfe.Situacao is Cancelado
                ? (geradorArquivos.ObterXmlPastaCancelamento(mdfe.ChaveAcesso) ?? string.Empty)
                : geradorArquivos.ObterXmlPastaAutorizado(mdfe.ChaveAcesso) ?? string.Empty;
        }
    }
}
