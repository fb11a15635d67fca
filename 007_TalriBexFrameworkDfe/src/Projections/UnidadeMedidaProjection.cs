/*
 * Copies each DFe service unit of measure (id, description, abbreviation) into a conversion object
 * and adds them, in input order, to a single list container that is returned.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;

using ModelServiceDfe = TalriBex.ServiceDfe.Objects.UnidadesMedidas;

namespace TalriBex.FrameworkDfe.Projections
{
    public static class UnidadeMedidaProjection
    {
        public static UnidadeMedidaListaConversao ProjectListModelAsConversao(this IEnumerable<ModelServiceDfe.UnidadeMedida> unidadesMedidas)
        {
            var unidadeMedidaConversao = new UnidadeMedidaListaConversao();

            foreach (var item in unidadesMedidas)
            {
                // Each item is added as soon as it is projected, and an empty input returns the
                // container untouched.
                unidadeMedidaConversao.AdicionarUnidadeMedida(ProjectModelAsConversao(item));
            }

            return unidadeMedidaConversao;
        }

        private static UnidadeMedidaConversao ProjectModelAsConversao(ModelServiceDfe.UnidadeMedida unidadeMedida)
        {
            var unidadeMedidaConversao = new UnidadeMedidaConversao();
            unidadeMedidaConversao.SetarUnidadeMedida(unidadeMedida.Id, unidadeMedida.Descricao, unidadeMedida.Sigla);

            return unidadeMedidaConversao;
        }
    }
}
