/*
 * Maps chart-of-accounts data into the domain PlanoConta, either by finding an existing cached
 * plan by Id or by building a new one from a conversion record.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Models.PagamentosRecebimentos.Objects;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using PlanoConta = MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta.PlanoConta;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class PlanoContaProjection
    {
        /// <summary>
        /// The null-object plan maps to null. Any other plan is resolved by Id in
        /// InformacaoPadrao.PlanosConta rather than rebuilt, so an empty entry gives null.
        /// </summary>
        public static PlanoConta Morfar(this TalriBex.Framework.Models.PagamentosRecebimentos.Objects.PlanoConta planoConta)
        {
            return planoConta.Is<PlanoContaNull>()
                ? null
                : InformacaoPadrao.PlanosConta[planoConta.Id].SingleOrDefault();
        }

        /// <summary>
        /// Codigo is stored as the unique code and CodigoMae as the predecessor's unique code. The
        /// plan type is converted to TipoPlanoConta through AnotherToEnum.
        /// </summary>
        public static PlanoConta RetornaObjetoPlanoConta(this PlanoContaConversao planoContaConversao)
        {
            return FluentFactory<PlanoContaFactory>.Init()
                .SetarAtivo(planoContaConversao.Ativo)
                .SetarDescricao(planoContaConversao.Descricao)
                .SetarCodigoContabil(planoContaConversao.CodigoContabil)
                .SetarCodigoUnico(planoContaConversao.Codigo)
                .SetarCodigoUnicoAntecessor(planoContaConversao.CodigoMae)
                .SetarTipo(planoContaConversao.TipoPlanoDeConta.AnotherToEnum<TipoPlanoConta>()).Criar();
        }
    }
}
