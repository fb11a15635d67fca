/*
 * Maps each chart-of-accounts record to a conversion model, passing id, reference code, parent
 * code and description through.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos;

namespace TalriBex.FrameworkNordetra.Projections
{
    public static class PlanoContaProjection
    {
        public static IEnumerable<PlanoContaConversao> ProjectListModelAsConversao(this IEnumerable<PlanoConta> planosConta)
        {
            return planosConta.Select(ProjectModelAsConversao).ToList();
        }

        private static PlanoContaConversao ProjectModelAsConversao(PlanoConta planoConta)
        {
            var p = new PlanoContaConversao();

            // Active is always set true, the sixth argument is an empty string, and the account
            // type goes as its enum name text.
            p.SetarPlanoConta(planoConta.Id, planoConta.CodigoContaReferencia, planoConta.CodigoMae, true, planoConta.Descricao, string.Empty, planoConta.TipoPlanoConta.ToString());

            return p;
        }
    }
}
