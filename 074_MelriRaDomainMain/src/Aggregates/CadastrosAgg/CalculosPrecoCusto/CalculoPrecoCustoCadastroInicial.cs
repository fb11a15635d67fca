/*
 * Supplies the seed set of price-cost calculations: one active calculation, built through the
 * fluent factory, that takes its id and description from
 * CalculoPrecoCustoTodosConstituidoresSelecionados.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.CalculosPrecoCusto;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto {
    public static class CalculoPrecoCustoCadastroInicial {
        public static IEnumerable<CalculoPrecoCusto> Obter() {
            return new List<CalculoPrecoCusto>() {
                FluentFactory<CalculoPrecoCustoFactory>.Init()
                    .SetarId(CalculoPrecoCustoTodosConstituidoresSelecionados.Id)
                    .SetarDescricao(CalculoPrecoCustoTodosConstituidoresSelecionados.Descricao)
                    .SetarAtivo(true)
                    .AdicionarConstituidores(Constituidores.Lista.Where(x => x.ConstituiValor))
                    .Criar()
            };
        }
    }
}
