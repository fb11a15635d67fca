/*
 * Builds a MovimentacaoZenrizoDominio record from a CT-e entity and attaches its stored XML
 * content and file name. Both helpers look in the authorized folder, or in the cancellation folder
 * when the situation is Cancelado. Each helper uses its own GeradorArquivos, built from the
 * company's CpfCnpj. Any failure, including a missing XML, is logged with the entity Id, and
 * Morfar then returns null.
 */
namespace MelriRa.Application.Core.Projections.ZenrizoDominioProjection
{
    using System;
    using Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
    using Infrastructure.Crosscutting.DFe.Util;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Service.ApiZenrizoDominio;
    using Infrastructure.Crosscutting.Service.ApiZenrizoDominio.Classes;
    using MongoDB.Bson;

    public static class ConhecimentoTransporteEletronicoProjection
    {
        public static MovimentacaoZenrizoDominio Morfar(this ConhecimentoTransporteEletronico conhecimentoTransporteEletronico)
        {
            try
            {
                var xml = RetornarXml(conhecimentoTransporteEletronico);
                // Throwing here sends a missing XML through the same catch as every other error,
                // so it is logged and turns into a null result.
                if (xml.IsNullOrEmpty())
                    throw new Exception("Xml não encontrado!");

                var referencia = conhecimentoTransporteEletronico
                    .Id
                    .ToString();
                var movimentacaoZenrizoDominio = MovimentacaoZenrizoDominio
                    .Criar()
                    .ComNumero(conhecimentoTransporteEletronico.Numero)
                    .ComDataEmitido(conhecimentoTransporteEletronico.DataHoraEmissao)
                    .ComSerie(conhecimentoTransporteEletronico.Serie)
                    .ComModelo(conhecimentoTransporteEletronico.isOutrosServicos ? "67" : "57")
                    .ComNatureza(conhecimentoTransporteEletronico.NaturezaOperacao)
                    .ComChaveAcesso(conhecimentoTransporteEletronico.ChaveAcesso)
                    .ComSituacao(conhecimentoTransporteEletronico.Situacao.Descricao)
                    .ComValor(conhecimentoTransporteEletronico.ValorPrestacaoServico)
                    .ComFile(xml)
                    .ComXmlEncontrado(xml.IsNullOrEmpty().No())
                    .ComNomeArquivo(RetornarNomeArquivo(conhecimentoTransporteEletronico))
                    .ComReferencia(referencia);
                return movimentacaoZenrizoDominio;
            }
            catch (Exception ex)
            {
                // Callers must expect null from Morfar whenever any step above fails, including a
                // failure to read Empresa or Situacao.
                ZenrizoDominioLog.CriarLog($"Movimentacao: {conhecimentoTransporteEletronico.Id}: {ex.Message}", true);
                return null;
            }
        }

        private static string RetornarXml(ConhecimentoTransporteEletronico cte)
        {
            var geradorArquivos = new GeradorArquivos(cte.Empresa.CpfCnpj);
            string arquivo;
            // Cancelled documents are read from the cancellation folder and every other situation
            // from the authorized folder. A null result in either branch becomes string.Empty,
            // which Morfar treats as XML not found.
            if (!(cte.Situacao is Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado))
            {
                arquivo = geradorArquivos.ObterXmlPastaAutorizado(cte.ChaveAcesso);
                if (arquivo == null) return string.Empty;
            }
            else
            {
                arquivo = geradorArquivos.ObterXmlPastaCancelamento(cte.ChaveAcesso) ?? string.Empty;
            }

            return arquivo;
        }

        private static string RetornarNomeArquivo(ConhecimentoTransporteEletronico cte)
        {
            var geradorArquivos = new GeradorArquivos(cte.Empresa.CpfCnpj);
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
