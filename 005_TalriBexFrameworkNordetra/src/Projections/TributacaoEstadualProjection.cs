/*
 * Converts state tax records into conversion models. For each record the percentages are grouped
 * by state IBGE code: every percentage of a state is passed to SetarPercentual, then
 * CriarPercentual closes that state, and ValidarPercentuais runs once after all states.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.ServiceNordetra.Objects.Estoques;

namespace TalriBex.FrameworkNordetra.Projections
{
    public static class TributacaoEstadualProjection
    {
        public static IEnumerable<TributacaoEstadualConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoEstadual> tributacoesEstaduais)
        {
            return tributacoesEstaduais.Select(ProjectModelAsConversao).ToList();
        }

        public static TributacaoEstadualConversao ProjectModelAsConversao(this TributacaoEstadual tributacaoEstadual)
        {
            var tributacaoEstadualConversao = new TributacaoEstadualConversao();

            tributacaoEstadualConversao.SetarTributacaoEstadual(tributacaoEstadual.Id, tributacaoEstadual.Descricao);

            // Distinct codes make each state processed once; percentages with codes 35, 35 and 33
            // give two passes, one with two SetarPercentual calls and one with a single call.
            var ufsCodigoIbge = tributacaoEstadual.Percentuais.Select(p=>p.UfCodigoIbge).Distinct().ToList();

            foreach (var ufCodigoIbge in ufsCodigoIbge)
            {
                var percentuaisEstadual = tributacaoEstadual.Percentuais.Where(p=>p.UfCodigoIbge == ufCodigoIbge);
                foreach (var percentualEstadual in percentuaisEstadual)
                {
                    tributacaoEstadualConversao.SetarPercentual(percentualEstadual.CodigoSituacaoTributaria, percentualEstadual.TipoCalculo.GetNameEnum(), percentualEstadual.OrigemMercadoria,
                        percentualEstadual.ModalidadeBaseCalculo.GetNameEnum(), percentualEstadual.ModalidadeBaseCalculoSt.GetNameEnum(), percentualEstadual.PercentualBaseDeCalculo, percentualEstadual.Percentual,
                        percentualEstadual.Mva, 0, percentualEstadual.PercentualBaseDeCalculo, percentualEstadual.PercentualCreditoSimplesNacional, 0, 0, 0, string.Empty, tributacaoEstadual.Cfop);
                }

                tributacaoEstadualConversao.CriarPercentual(ufCodigoIbge);
            }

            tributacaoEstadualConversao.ValidarPercentuais();

            return tributacaoEstadualConversao;
        }
    }
}
