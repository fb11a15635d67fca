/*
 * Projects service-layer sale-price calculation indices into IndiceCalculoPrecoVendaConversao
 * models. It copies the tax, commission, fixed-cost and profit percentages and splits the index
 * type into two flags. Failures are logged with the source object and rethrown with its Id.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoVenda;
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeVenda;
using System;
using System.Collections.Generic;
using System.Linq;
using TipoIndiceCalculoPrecoDeVenda = TalriBex.ServiceG5.Types.TipoIndiceCalculoPrecoDeVenda;

namespace TalriBex.FrameworkG5.Projections.IndicesCalculosPrecoVenda
{
    public static class IndiceCalculoPrecoVendaProjection
    {
        /// <summary>
        /// Lazy Select, so the projection runs only when the result is enumerated.
        /// </summary>
        public static IEnumerable<IndiceCalculoPrecoVendaConversao> ProjectListModelAsConversao(this IEnumerable<IndiceCalculoPrecoDeVenda> indicesDeCustos)
            => indicesDeCustos.Select(ProjectModelAsConversao);

        static IndiceCalculoPrecoVendaConversao ProjectModelAsConversao(IndiceCalculoPrecoDeVenda indiceCalculoPrecoDeVenda)
        {
            try
            {
                var indiceConversao = new IndiceCalculoPrecoVendaConversao();
                // The type enum becomes two booleans. Percentual gives (true, false) and
                // MargemDeLucro gives (false, true). Any other value gives (false, false), so the
                // model can't tell such types apart.
                indiceConversao.SetarIndiceCalculoPrecoCusto(
                    indiceCalculoPrecoDeVenda.Id,
                    indiceCalculoPrecoDeVenda.Descricao,
                    indiceCalculoPrecoDeVenda.PercentualImposto,
                    indiceCalculoPrecoDeVenda.PercentualComissao,
                    indiceCalculoPrecoDeVenda.PercentualCustoFixo,
                    indiceCalculoPrecoDeVenda.PercentualLucro,
                    indiceCalculoPrecoDeVenda.TipoIndiceCalculoPrecoDeVenda == TipoIndiceCalculoPrecoDeVenda.Percentual,
                    indiceCalculoPrecoDeVenda.TipoIndiceCalculoPrecoDeVenda == TipoIndiceCalculoPrecoDeVenda.MargemDeLucro);
                return indiceConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(indiceCalculoPrecoDeVenda);
                throw new Exception($"{ex.Message} - Id Índice Cálculo Preço de Venda - {indiceCalculoPrecoDeVenda.Id}", ex.InnerException);
            }
        }
    }
}
