/*
 * Converts state tax records into conversion objects and groups each record's percentages by state
 * IBGE code. The list method sends every record through the single-record method. That method sets
 * the header, feeds the percentages one state at a time, closes each state with CriarPercentual
 * and validates at the end.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.IxdeTor.Objects;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSmall.Projections
{
    public static class TributacaoEstadualProjection
    {
        public static IEnumerable<TributacaoEstadualConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoEstadual> tributacoesEstaduais)
        {
            // ToList makes every projection, validation included, run now instead of when the
            // caller enumerates.
            return tributacoesEstaduais.Select(ProjectModelAsConversao).ToList();
        }

        public static TributacaoEstadualConversao ProjectModelAsConversao(this TributacaoEstadual tributacaoEstadual)
        {
            var tributacaoEstadualConversao = new TributacaoEstadualConversao();

            tributacaoEstadualConversao.SetarTributacaoEstadual(tributacaoEstadual.Id, tributacaoEstadual.Descricao);

            // Distinct keeps the codes in order of first appearance, so percentages with codes A,
            // B, A are visited as A (two rows) and then B (one row).
            foreach (var ufCodigoIbge in tributacaoEstadual.Percentuais.Select(p => p.UfCodigoIbge).Distinct().ToList())
            {
                foreach (var percentual in tributacaoEstadual.Percentuais.Where(p => p.UfCodigoIbge == ufCodigoIbge))
                {
                    tributacaoEstadualConversao.SetarPercentual(percentual.CodigoSituacaoTributaria, percentual.TipoCalculo.GetNameEnum(),
                        percentual.OrigemMercadoria, percentual.ModalidadeBaseCalculo.GetNameEnum(),
                        percentual.ModalidadeBaseCalculoSt.GetNameEnum(), percentual.PercentualBaseDeCalculo, percentual.Percentual,
                        percentual.Mva, decimal.Zero, percentual.PercentualBaseDeCalculo,
                        percentual.PercentualCreditoSimplesNacional, decimal.Zero, decimal.Zero, decimal.Zero, string.Empty,
                        tributacaoEstadual.Cfop);
                }

                // Runs only after every row for this code has been set, which keeps
                // SetarPercentual before CriarPercentual for each state.
                tributacaoEstadualConversao.CriarPercentual(ufCodigoIbge);
            }

            tributacaoEstadualConversao.ValidarPercentuais();

            return tributacaoEstadualConversao;
        }
    }
}
