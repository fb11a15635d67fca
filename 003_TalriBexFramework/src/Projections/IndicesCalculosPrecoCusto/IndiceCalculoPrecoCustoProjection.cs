/*
 * Turns a cost-price index conversion into a domain CalculoPrecoCusto. The result has the
 * conversion's description and one constituent whose value is the index.
 */
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoCusto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace TalriBex.Framework.Projections.IndicesCalculosPrecoCusto
{
    public static class IndiceCalculoPrecoCustoProjection
    {
        public static CalculoPrecoCusto RetornaObjetoIndiceCalculoPrecoCusto(this IndiceCalculoPrecoCustoConversao indiceCalculoPrecoCusto)
        {
            try
            {
                // The inner ConstituidorFactory chain is evaluated before AdicionarConstituidores,
                // so its errors land in the same catch. That handler logs the source object and
                // rethrows with the index id appended.
                return FluentFactory<CalculoPrecoCustoFactory>.Init()
                    .SetarDescricao(indiceCalculoPrecoCusto.Descricao)
                    .AdicionarConstituidores(FluentFactory<ConstituidorFactory>.Init()
                        .SetarValor(indiceCalculoPrecoCusto.Indice)
                        .Criar()
                    )
                    .Criar();
            }
            catch (Exception ex)
            {
                Errors.ErrorInfo.GerarLog(indiceCalculoPrecoCusto);
                throw new Exception($"{ex.Message} - Id Índice Cálculo Preço de Custo - {indiceCalculoPrecoCusto.Id}", ex.InnerException);
            }
        }
    }
}
