/*
 * Turns chart-of-account models into PlanoContaConversao objects, one per input. The public
 * extension maps each item through the private ProjectModelAsConversao.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections
{
    public static class PlanoContaProjection
    {
        public static IEnumerable<PlanoContaConversao> ProjectListModelAsConversao(this IEnumerable<PlanoConta> planosConta)
        {
            // ToList runs the mapping once, at call time; an empty input gives an empty list.
            return planosConta.Select(ProjectModelAsConversao).ToList();
        }

        private static PlanoContaConversao ProjectModelAsConversao(PlanoConta planoConta)
        {
            var planoContaConversao = new PlanoContaConversao();

            // Id, reference-account code, parent code and description are copied across. A
            // constant true, an empty string and the account type's ToString text fill the
            // remaining arguments.
            planoContaConversao.SetarPlanoConta(
                planoConta.Id,
                planoConta.CodigoContaReferencia,
                planoConta.CodigoMae,
                true,
                planoConta.Descricao,
                string.Empty,
                planoConta.TipoPlanoConta.ToString());

            return planoContaConversao;
        }
    }
}
