/*
 * Builds a MovimentacaoZenrizoDominio record from an MDF-e entity and attaches its stored XML
 * content and file name. Unlike the CT-e projection, the company CPF/CNPJ is supplied by the
 * caller rather than read from the entity. Both helpers choose the cancellation folder when the
 * situation is Cancelado and the authorized folder otherwise. Any failure is logged with the
 * entity Id, and Morfar then returns null.
 */
namespace MelriRa.Application.Core.Projections.ZenrizoDominioProjection
{
    using System;
    using Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
    using Infrastructure.Crosscutting.DFe.Util;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Service.ApiZenrizoDominio;
    using Infrastructure.Crosscutting.Service.ApiZenrizoDominio.Classes;

    public static class ManifestoEletronicoDocumentoFiscalProjection
    {
        public static MovimentacaoZenrizoDominio Morfar(this ManifestoEletronicoDocumentoFiscal manifestoEletronicoDocumentoFiscal, string cpfCnpjEmpresa)
        {
            try
            {
                var xml = RetornarXml(manifestoEletronicoDocumentoFiscal, cpfCnpjEmpresa);
                // Throwing here sends a missing XML through the shared catch, so it is logged and
                // the method returns null instead of a record without a file.
                if (xml.IsNullOrEmpty())
                    throw new Exception("Xml não encontrado!");

                var referencia = manifestoEletronicoDocumentoFiscal
                    .Id
                    .ToString();
                var movimentacaoZenrizoDominio = MovimentacaoZenrizoDominio
                    .Criar()
                    .ComNumero(manifestoEletronicoDocumentoFiscal.Numero)
                    .ComDataEmitido(manifestoEletronicoDocumentoFiscal.DataHoraEmissao)
                    .ComSerie(manifestoEletronicoDocumentoFiscal.Serie)
                    .ComModelo("58")
                    .ComNatureza("Natureza")
                    .ComChaveAcesso(manifestoEletronicoDocumentoFiscal.ChaveAcesso)
                    .ComSituacao(manifestoEletronicoDocumentoFiscal.Situacao.Descricao)
                    .ComValor(manifestoEletronicoDocumentoFiscal.ValorCarga)
                    .ComFile(xml)
                    .ComXmlEncontrado(xml.IsNullOrEmpty().No())
                    .ComNomeArquivo(RetornarNomeArquivo(manifestoEletronicoDocumentoFiscal, cpfCnpjEmpresa))
                    .ComReferencia(referencia);
                return movimentacaoZenrizoDominio;
            }
            catch (Exception ex)
            {
                // Whatever fails inside the try, including reading Situacao or ChaveAcesso, ends
                // up here; the caller only sees a null return.
                ZenrizoDominioLog.CriarLog($"Movimentacao: {manifestoEletronicoDocumentoFiscal.Id}: {ex.Message}", true);
                return null;
            }
        }

        private static string RetornarXml(ManifestoEletronicoDocumentoFiscal mdfe, string cpfCnpjEmpresa)
        {
            var geradorArquivos = new GeradorArquivos(cpfCnpjEmpresa);
            string arquivo;
            // Cancelled manifests are read from the cancellation folder and every other situation
            // from the authorized folder. Null in either branch becomes string.Empty, which Morfar
            // treats as not found.
            if (!(mdfe.Situacao is Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado))
            {
                arquivo = geradorArquivos.ObterXmlPastaAutorizado(mdfe.ChaveAcesso);
                if (arquivo == null) return string.Empty;
            }
            else
            {
                arquivo = geradorArquivos.ObterXmlPastaCancelamento(mdfe.ChaveAcesso) ?? string.Empty;
            }

            return arquivo;
        }

        private static string RetornarNomeArquivo(ManifestoEletronicoDocumentoFiscal cte, string cpfCnpjEmpresa)
        {
            var geradorArquivos = new GeradorArquivos(cpfCnpjEmpresa);
            string arquivo;
            if (!(cte.Situacao is Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado))
            {
                arquivo = geradorArquivos.ObterNomeArquivo(cte.ChaveAcesso);
                if (arquivo == null) return string.Empty;
            }
            else
            {
                arquivo = geradorArquivos.ObterNomeXmlCancelamento(cte.ChaveAcesso) ?? string.Empty;
            }

            return arquivo;
        }
    }
}
