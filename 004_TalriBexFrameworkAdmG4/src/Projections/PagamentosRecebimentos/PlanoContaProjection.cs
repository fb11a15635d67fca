/*
 * Maps each chart-of-accounts record one-to-one onto a PlanoContaConversao. ToList builds the
 * whole list immediately.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceAdmG4.Objects.PlanoContas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkAdmG4.Projections.PagamentosRecebimentos
{
    public static class PlanoContaProjection
    {
        public static IEnumerable<PlanoContaConversao> ProjectListModelAsConversao(this IEnumerable<PlanoConta> planosConta)
            =>
                planosConta.Select(ProjectModelAsConversao).ToList();

        private static PlanoContaConversao ProjectModelAsConversao(PlanoConta planoConta)
        {
            var planoContaConversao = new PlanoContaConversao();
            // The active flag is always true, and the sixth argument is always an empty string.
            // TipoPlanoConta is passed as its ToString text.
            planoContaConversao.SetarPlanoConta(planoConta.Codigo, planoConta.CodigoContaReferencia, planoConta.CodigoMae,
                true, planoConta.Descricao, string.Empty, planoConta.TipoPlanoConta.ToString());

            return planoContaConversao;
        }
    }
}
