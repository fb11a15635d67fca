/*
 * Turns cost-centre models into CentroCustoConversao objects, one per input. The public extension
 * maps each item through the private ProjectModelAsConversao.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections
{
    public static class CentroCustoProjection
    {
        public static IEnumerable<CentroCustoConversao> ProjectListModelAsConversao(this IEnumerable<CentroCusto> centroCustos)
        {
            // ToList runs the mapping once, at call time. Later enumerations do not repeat it, and
            // an empty input gives an empty list.
            return centroCustos.Select(ProjectModelAsConversao).ToList();
        }

        private static CentroCustoConversao ProjectModelAsConversao(CentroCusto centroCusto)
        {
            var centroCustoConversao = new CentroCustoConversao();

            // Id, reference-account code, parent code and description are copied across, with a
            // constant true as the fourth argument.
            centroCustoConversao.SetarCentroCusto(
                centroCusto.Id,
                centroCusto.CodigoContaReferencia,
                centroCusto.CodigoMae,
                true,
                centroCusto.Descricao);

            return centroCustoConversao;
        }
    }
}
