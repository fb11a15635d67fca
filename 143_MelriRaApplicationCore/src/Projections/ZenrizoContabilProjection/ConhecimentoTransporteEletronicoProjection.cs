/*
 * Turns a ConhecimentoTransporteEletronico into a MovimentacaoZenrizoContabil that carries its
 * stored XML as Base64. Morfar first loads the XML through RetornarXml, which finds the file with
 * the document's Empresa CpfCnpj and chooses the lookup by Situacao. It then fills the builder
 * from the document's fields. Any failure, including a missing XML, is logged with the document Id
 * and returns null instead of throwing.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil.Classes;

namespace MelriRa.Application.Core.Projections.ZenrizoContabilProjection
{
    public static class ConhecimentoTransporteEletronicoProjection
    {
        public static MovimentacaoZenrizoContabil Morfar(this ConhecimentoTransporteEletronico conhecimentoTransporteEletronico, string empresaRelacionada)
        {
            try
            {
                var xml = RetornarXml(conhecimentoTransporteEletronico);

                // RetornarXml turns a missing file into an empty string. Throwing here sends that
                // case to the catch, where it is logged like any other failure.
                if (xml.IsNullOrEmpty())
                    throw new Exception("Xml não encontrado!");

                return MovimentacaoZenrizoContabil
                    .Criar()
                    .ComNumero(conhecimentoTransporteEletronico.Numero)
                    .ComDataEmitido(conhecimentoTransporteEletronico.DataHoraEmissao)
                    .ComSerie(conhecimentoTransporteEletronico.Serie)
                    .ComModelo(conhecimentoTransporteEletronico.isOutrosServicos ? "67" : "57")
                    .ComNatureza(conhecimentoTransporteEletronico.NaturezaOperacao)
                    .ComChaveAcesso(conhecimentoTransporteEletronico.ChaveAcesso)
                    .ComSituacao(conhecimentoTransporteEletronico.Situacao.Descricao)
                    .ComValor(conhecimentoTransporteEletronico.ValorPrestacaoServico)
                    .ComFile(xml.CodificarStringParaBase64())
                    .ComXmlEncontrado(!xml.IsNullOrEmpty())
                    .ComReferencia(conhecimentoTransporteEletronico.Id.ToString())
                    .ComEmpresaRelacionada(empresaRelacionada);
            }
            catch (Exception exception)
            {
                ZenrizoContabilLog.CriarLog($"Movimentacao: {conhecimentoTransporteEletronico.Id}: {exception.Message}", true);
                return null;
            }
        }

        private static string RetornarXml(ConhecimentoTransporteEletronico cte)
        {
            // This reads cte.Empresa inside Morfar's try, so a document without an Empresa is
            // logged there and yields null.
            var geradorArquivos = new GeradorArquivos(cte.Empresa.CpfCnpj);

            // A Cancelado situation reads through ObterXmlPastaCancelamento and any other
            // situation through ObterXmlPastaAutorizado. A null result from either becomes an
            // empty string.
            return cte.Situacao is Cancelado
                ? (geradorArquivos.ObterXmlPastaCancelamento(cte.ChaveAcesso) ?? string.Empty)
                : geradorArquivos.ObterXmlPastaAutorizado(cte.ChaveAcesso) ?? string.Empty;
        }
    }
}
