/*
 * Projects IPI tax registrations into TributacaoIpiConversao objects, each filled in three steps:
 * header, inbound IPI and outbound IPI. The list method builds a new list eagerly, so a failure in
 * any item stops the loop and nothing is returned.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi;

namespace TalriBex.FrameworkG5.Projections
{
    public static class TributacaoIpiProjection
    {
        public static IEnumerable<TributacaoIpiConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoIpi> tributacoesIpi)
        {
            var tributacoesIpiConversao = new List<TributacaoIpiConversao>();

            foreach (var tributacaoIpi in tributacoesIpi)
            {
                tributacoesIpiConversao.Add(ProjectModelAsConversao(tributacaoIpi));
            }
            
            return tributacoesIpiConversao;
        }

        private static TributacaoIpiConversao ProjectModelAsConversao(TributacaoIpi tributacaoIpi)
        {
            try
            {
                var tributacaoIpiConversao = new TributacaoIpiConversao();

                // Unlike the federal, municipal and PIS/COFINS projections, this copies the active
                // flag from the source.
                tributacaoIpiConversao
                    .SetarTributacaoIpi(tributacaoIpi.Id, tributacaoIpi.Ativo, tributacaoIpi.Descricao);

                // Inbound and outbound both take the parent's single CodigoEnquadramentoIpi.
                // TributacaoIpiEntrada, TributacaoIpiSaida, their CstIpi and the enquadramento are
                // read without null checks, so a missing one throws and is handled in the catch.
                tributacaoIpiConversao
                    .SetarIpiEntrada(tributacaoIpi.TributacaoIpiEntrada.CstIpi.Codigo,
                    tributacaoIpi.TributacaoIpiEntrada.PercentualBaseCalculo,
                    tributacaoIpi.TributacaoIpiEntrada.PercentualIpi,
                    tributacaoIpi.TributacaoIpiEntrada.ValorUnidadeIpi,
                    tributacaoIpi.CodigoEnquadramentoIpi.Codigo);

                tributacaoIpiConversao
                    .SetarIpiSaida(tributacaoIpi.TributacaoIpiSaida.CstIpi.Codigo,
                    tributacaoIpi.TributacaoIpiSaida.PercentualBaseCalculo,
                    tributacaoIpi.TributacaoIpiSaida.PercentualIpi,
                    tributacaoIpi.TributacaoIpiSaida.ValorUnidadeIpi,
                    tributacaoIpi.CodigoEnquadramentoIpi.Codigo);

                return tributacaoIpiConversao;
            }
            catch (Exception exception)
            {
                // The source is logged and the exception rethrown with the IPI id appended.
                ErrorInfo.GerarLog(tributacaoIpi);
                throw new Exception($"{exception.Message} - Id Tributação Ipi - {tributacaoIpi.Id}", exception.InnerException);
            }
        }
    }
}
