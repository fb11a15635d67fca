/*
 * Maps each cost-center record one-to-one onto a CentroCustoConversao. ToList builds the whole
 * list immediately.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceAdmG4.Objects.CentroCustos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkAdmG4.Projections.PagamentosRecebimentos
{
    public static class CentroCustoProjection
    {
        public static IEnumerable<CentroCustoConversao> ProjectListModelAsConversao(this IEnumerable<CentroCusto> centroCustos)
            =>
                centroCustos.Select(ProjectModelAsConversao).ToList();

        private static CentroCustoConversao ProjectModelAsConversao(CentroCusto centroCusto)
        {
            var centroCustoConversao = new CentroCustoConversao();
            // The active flag is always passed as true, whatever the source record holds. Codigo,
            // CodigoContaReferencia, CodigoMae and Descricao are copied unchanged.
            centroCustoConversao.SetarCentroCusto(centroCusto.Codigo, centroCusto.CodigoContaReferencia,
                centroCusto.CodigoMae, true, centroCusto.Descricao);

            return centroCustoConversao;
        }
    }
}
