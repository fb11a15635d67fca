/*
 * Produces domain CentroCusto objects in two ways: by looking up an existing one by Id in the
 * InformacaoPadrao cache, or by building a new one from a conversion record through
 * CentroCustoFactory.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Infrastructure.Crosscutting;
using System.Linq;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class CentroCustoProjection
    {
        public static CentroCusto Morfar(this Models.PagamentosRecebimentos.Objects.CentroCusto centroCusto)
        {
            // A CentroCustoNull gives null. Otherwise the cached entries under the Id are reduced
            // with SingleOrDefault, which gives null when there are none and throws when there is
            // more than one.
            return centroCusto.Is<Models.PagamentosRecebimentos.Objects.CentroCustoNull>().IsFalse()
                ? InformacaoPadrao.CentrosCusto[centroCusto.Id].SingleOrDefault()
                : null;
        }

        public static CentroCusto RetornaObjetoCentroCusto(this CentroCustoConversao centroCustoConversao)
        {
            return
                FluentFactory<CentroCustoFactory>.Init()
                .SetarAtivo(centroCustoConversao.Ativo)
                .SetarDescricao(centroCustoConversao.Descricao)
                .SetarCodigoUnico(centroCustoConversao.Codigo)
                .SetarCodigoUnicoAntecessor(centroCustoConversao.CodigoMae)
                .Criar();
        }
    }
}
