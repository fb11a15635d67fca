/*
 * Turns state-tax models into TributacaoEstadualConversao objects. Each model's percentage rows
 * are grouped by UfCodigoIbge, and each group is fed through SetarPercentual and then closed with
 * CriarPercentual. ValidarPercentuais runs only after every group is done. The single-item method
 * is also a public extension, so callers can convert one model directly.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.ServiceRalnora.Objects.Estoques;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections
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

            // Each distinct UF code gets one pass. For example, rows with codes 11, 11, 22 give
            // two passes: two SetarPercentual calls then CriarPercentual(11), then one call then
            // CriarPercentual(22).
            foreach (var ufCodigoIbge in tributacaoEstadual.Percentuais.Select(p => p.UfCodigoIbge).Distinct().ToList())
            {
                foreach (var percentual in tributacaoEstadual.Percentuais.Where(p => p.UfCodigoIbge == ufCodigoIbge))
                {
                    // PercentualBaseDeCalculo fills both the sixth and tenth arguments. The three
                    // zeros and the empty string are constant, and the CFOP comes from the parent
                    // model, not the row.
                    tributacaoEstadualConversao.SetarPercentual(
                        percentual.CodigoSituacaoTributaria,
                        percentual.TipoCalculo.GetNameEnum(),
                        percentual.OrigemMercadoria,
                        percentual.ModalidadeBaseCalculo.GetNameEnum(),
                        percentual.ModalidadeBaseCalculoSt.GetNameEnum(),
                        percentual.PercentualBaseDeCalculo,
                        percentual.Percentual,
                        percentual.Mva,
                        percentual.PercentualInterno,
                        percentual.PercentualBaseDeCalculo,
                        percentual.PercentualCreditoSimplesNacional,
                        0,
                        0, 
                        0,
                        string.Empty,
                        tributacaoEstadual.Cfop);
                }

                // Runs after all rows for this UF code have been passed in, so it sees that whole
                // group.
                tributacaoEstadualConversao.CriarPercentual(ufCodigoIbge);
            }

            // Runs once, after every UF group has been created.
            tributacaoEstadualConversao.ValidarPercentuais();

            return tributacaoEstadualConversao;
        }
    }
}
