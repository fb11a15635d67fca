/*
 * Builds a unit-of-measure list conversion by adding one conversion per record, in input order,
 * carrying id, description and unit code. An empty input yields a list object with no units added,
 * not null.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServiceNordetra.Objects.Estoques;

namespace TalriBex.FrameworkNordetra.Projections
{
    public static class UnidadeMedidaProjection
    {
        public static UnidadeMedidaListaConversao ProjectListModelAsConversao(this IEnumerable<Tb_Uni_Medida> unidadesMedidas)
        {
            var unidadeMedidasConversao = new UnidadeMedidaListaConversao();

            foreach (var unidadeMedida in unidadesMedidas)
            {
                unidadeMedidasConversao.AdicionarUnidadeMedida(ProjectModelAsConversao(unidadeMedida));
            }

            return unidadeMedidasConversao;
        }

        /// <summary>
        /// Private extension used only by the list method above; it copies three fields into a new
        /// conversion.
        /// </summary>
        private static UnidadeMedidaConversao ProjectModelAsConversao(this Tb_Uni_Medida unidadeMedida)
        {
            var unidadeMedidaConversao = new UnidadeMedidaConversao();

            unidadeMedidaConversao.SetarUnidadeMedida(unidadeMedida.Id, unidadeMedida.Descricao, unidadeMedida.Unidade);

            return unidadeMedidaConversao;
        }
    }
}
