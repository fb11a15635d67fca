/*
 * Converts fuel tank conversion models into domain TanqueCombustivel values. Each one is built
 * through the TanqueCombustivel.Init builder with its reference tank, number, description and
 * quantity, then finished with Build.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using System.Collections.Generic;
using System.Linq;
using TanqueCombustivelConversao = TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Tanques.TanqueCombustivel;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class TanqueCombustivelProjection
    {
        public static IEnumerable<TanqueCombustivel> MorfarCollection(this IEnumerable<TanqueCombustivelConversao> tanquesCombustivel)
        {
            // ToList builds every tank immediately, so builder errors surface in this call and not
            // later during enumeration.
            return tanquesCombustivel.Select(Morfar).ToList();
        }

        private static TanqueCombustivel Morfar(TanqueCombustivelConversao tanqueCombustivel)
        {
            return TanqueCombustivel.Init()
                .ComTanqueReferencia(tanqueCombustivel.TanqueReferencia)
                .ComNumeroTanque(tanqueCombustivel.Numero)
                .ComDescricao(tanqueCombustivel.Descricao)
                .ComQuantidade(tanqueCombustivel.Quantidade)
                .Build();
        }
    }
}
