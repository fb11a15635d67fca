/*
 * Turns a sale-price index conversion into a domain AlteracaoPreco. The description, the markup
 * choice, and the profit, commission, fixed-cost and tax percentages go into the fluent
 * AlteracaoPrecoFactory.
 */
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoVenda;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace TalriBex.Framework.Projections.IndicesCalculosPrecoVenda
{
    public static class IndiceCalculoPrecoVendaProjection
    {
        public static AlteracaoPreco RetornaObjetoIndiceCalculoPrecoVenda(this IndiceCalculoPrecoVendaConversao indiceCalculoPrecoVenda)
        {
            try
            {
                // Markup goes to SetarTipoCalculoParaMarkup. PercentualLucro goes to the
                // generically named SetarPercentual, and the remaining percentages go to their own
                // setters.
                return FluentFactory<AlteracaoPrecoFactory>.Init()
                    .SetarDescricao(indiceCalculoPrecoVenda.Descricao)
                    .SetarTipoCalculoParaMarkup(indiceCalculoPrecoVenda.Markup)
                    .SetarPercentual(indiceCalculoPrecoVenda.PercentualLucro)
                    .SetarPercentualComissao(indiceCalculoPrecoVenda.PercentualComissao)
                    .SetarPercentualCustosFixos(indiceCalculoPrecoVenda.PercentualCustoFixo)
                    .SetarPercentualImpostos(indiceCalculoPrecoVenda.PercentualImposto)
                    .Criar();
            }
            catch (Exception ex)
            {
                // Any exception is logged with the source object and rethrown with the index id in
                // the message.
                Errors.ErrorInfo.GerarLog(indiceCalculoPrecoVenda);
                throw new Exception($"{ex.Message} - Id Índice Cálculo Preço de Venda - {indiceCalculoPrecoVenda.Id}", ex.InnerException);
            }
        }
    }
}
