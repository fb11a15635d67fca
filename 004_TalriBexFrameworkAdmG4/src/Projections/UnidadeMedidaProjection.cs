/*
 * Maps a sequence of unit records into one list conversion object. Each record becomes its own
 * conversion entry carrying its Id, name and Und value, and entries are added in input order.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.FrameworkAdmG4.Projections
{
    public static class UnidadeMedidaProjection
    {
        public static UnidadeMedidaListaConversao ProjectListModelAsConversao(this IEnumerable<Unidades> unidadesMedidas)
        {
            var conversaoModel = new UnidadeMedidaListaConversao();

            foreach (var uni in unidadesMedidas)
                conversaoModel.AdicionarUnidadeMedida(ProjectModelAsConversao(uni));

            return conversaoModel;
        }

        private static UnidadeMedidaConversao ProjectModelAsConversao(Unidades unidadeMedida)
        {
            var unidadeMedidaConversao = new UnidadeMedidaConversao();

            // The three values are passed through unchanged; no validation or lookup happens here.
            unidadeMedidaConversao.SetarUnidadeMedida(unidadeMedida.Id, unidadeMedida.Nome, unidadeMedida.Und);

            return unidadeMedidaConversao;
        }
    }
}
