/*
 * Projects service-layer cost-price calculation indices into IndiceCalculoPrecoCustoConversao
 * models with Id, Descricao and IndiceCalculo. On failure the source is logged and the exception
 * is rethrown with the index Id added to its message.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoCusto;
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeCusto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.IndicesCalculosPrecoCusto
{
    public static class IndiceCalculoPrecoCustoProjection
    {
        /// <summary>
        /// Lazy Select: nothing is projected until enumeration, and each new enumeration builds new
        /// model instances.
        /// </summary>
        public static IEnumerable<IndiceCalculoPrecoCustoConversao> ProjectListModelAsConversao(this IEnumerable<IndiceCalculoPrecoDeCusto> indicesDeCustos)
            => indicesDeCustos.Select(ProjectModelAsConversao);

        static IndiceCalculoPrecoCustoConversao ProjectModelAsConversao(IndiceCalculoPrecoDeCusto indiceCalculoPrecoDeCusto)
        {
            try
            {
                var indiceConversao = new IndiceCalculoPrecoCustoConversao();
                // Copies the three values straight across, with no conversion or validation.
                indiceConversao.SetarIndiceCalculoPrecoCusto(indiceCalculoPrecoDeCusto.Id, indiceCalculoPrecoDeCusto.Descricao, indiceCalculoPrecoDeCusto.IndiceCalculo);
                return indiceConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(indiceCalculoPrecoDeCusto);
                throw new Exception($"{ex.Message} - Id Índice Cálculo Preço de Custo - {indiceCalculoPrecoDeCusto.Id}", ex.InnerException);
            }
        }
    }
}
