/*
 * Converts unit-of-measure records into a UnidadeMedidaListaConversao, numbering them in
 * enumeration order instead of using any id from the source.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServicesSic.Objects.Produtos;

namespace TalriBex.FrameworkSic.Projections
{
    public static class UnidadeMedidaProjection
    {
        public static UnidadeMedidaListaConversao ProjectListModelAsUnidadeMedidaConversao(this IEnumerable<UnidadeMedida> unidadesMedida)
        {
            // For three input units, the ids are 1, 2 and 3, following the order of the input
            // sequence.
            var id = 1;//Incial da sequência

            var unidadeMedidaListaConversao = new UnidadeMedidaListaConversao();
            foreach (var item in unidadesMedida)
            {
                var unidadeMedidaConversao = new UnidadeMedidaConversao();
                unidadeMedidaConversao.SetarUnidadeMedida(id, item.Descricao, item.Sigla);
                unidadeMedidaListaConversao.AdicionarUnidadeMedida(unidadeMedidaConversao);
                // Incremented after each add, so the ids stay consecutive and unique within one
                // call.
                id++;
            }
            return unidadeMedidaListaConversao;
        }
    }
}
