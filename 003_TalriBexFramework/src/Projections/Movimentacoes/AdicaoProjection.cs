/*
 * Converts the framework's import-addition records into domain Adicao objects through
 * AdicaoFactory, copying number, sequence, manufacturer code, discount value and drawback number.
 * DeclaracaoProjection uses the collection method to fill the additions of each declaration.
 */
using AdicaoConversao = TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Importacoes.Adicao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class AdicaoProjection
    {
        /// <summary>
        /// ToArray runs the mapping at once, so an empty input gives an empty array and each
        /// element is built only once.
        /// </summary>
        public static Adicao[] MorfarCollection(this IEnumerable<AdicaoConversao> adicoes)
            => adicoes.Select(Morfar).ToArray();

        private static Adicao Morfar(AdicaoConversao adicao)
            => FluentFactory<AdicaoFactory>.Init()
                .SetarNumero(adicao.Numero)
                .SetarSequencia(adicao.Sequencia)
                .SetarCodigoFabricante(adicao.CodigoFabricante)
                .SetarValorDesconto(adicao.ValorDesconto)
                .SetarNumeroDrawback(adicao.NumeroDrawback)
                .Criar();
    }
}
