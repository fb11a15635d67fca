/*
 * Wraps each Medida as a UnidadeMedidaConversao and adds them one by one, in input order, to a
 * UnidadeMedidaListaConversao.
 */
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.IxdeTor.Objects;

namespace TalriBex.FrameworkSmall.Projections
{
    public static class UnidadeMedidaProjection
    {
        public static UnidadeMedidaListaConversao ProjectListModelAsConversao(this IEnumerable<Medida> medidas)
        {
            // An empty input gives an empty list object, not null.
            var medidasCollection = new UnidadeMedidaListaConversao();

            foreach (var medida in medidas)
                medidasCollection.AdicionarUnidadeMedida(medida.ProjectModelAsConversao());

            return medidasCollection;
        }

        private static UnidadeMedidaConversao ProjectModelAsConversao(this Medida medida)
        {
            var medidaConversao = new UnidadeMedidaConversao();

            // The registro is turned into an int with ToInt, while the description and sigla pass
            // through unchanged.
            medidaConversao.SetarUnidadeMedida(medida.Registro.ToInt(), medida.Descricao, medida.Sigla);

            return medidaConversao;
        }
    }
}
