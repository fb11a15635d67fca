/*
 * Builds domain ItemTabelaPreco objects from price-table item conversion models through
 * ItemTabelaPrecoFactory, one item at a time, copying the reference price, the price and the
 * company reference.
 */
using TalriBex.Framework.Models.Cadastros.TabelasDePrecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.TabelasPreco
{
    public static class ItemTabelaPrecoProjection
    {
        private static ItemTabelaPreco Morfar(this ItemTabelaDePrecoConversao itemTabelaDePreco)
        {
            return FluentFactory<ItemTabelaPrecoFactory>.Init()
                .SetarPrecoReferencia(itemTabelaDePreco.PrecoReferencia)
                .SetarPreco(itemTabelaDePreco.Preco)
                .SetarEmpresaReferencia(itemTabelaDePreco.EmpresaReferencia)
                .Criar();
        }

        public static IEnumerable<ItemTabelaPreco> MorfarCollection(this IEnumerable<ItemTabelaDePrecoConversao> itensTabelaPreco)
        {
            // Select is deferred, so no item is built here: each is created when the returned
            // sequence is enumerated, and a failing item throws at that point rather than at this
            // call.
            return itensTabelaPreco.Select(Morfar);
        }
    }
}
