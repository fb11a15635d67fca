/*
 * Converts units of measure into a single UnidadeMedidaListaConversao container, adding each
 * unit's Id, Descricao and Sigla in input order. A failing unit is logged and rethrown with its Id
 * in the message, which stops the loop and discards the partly filled container.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;

namespace TalriBex.FrameworkDbf.Projections
{
    public static class UnidadeMedidaProjection
    {
        public static UnidadeMedidaListaConversao ProjectListModelAsConversao(this IEnumerable<UnidadeDeMedida> unidadesMedidas)
        {
            var unidadeMedidaListaConversao = new UnidadeMedidaListaConversao();

            foreach (var unidadeMedida in unidadesMedidas)
            {
                // Items are added one at a time, so the container's order follows the input
                // sequence, and an empty input yields an empty container.
                unidadeMedidaListaConversao.AdicionarUnidadeMedida(ProjectModelAsConversao(unidadeMedida));
            }

            return unidadeMedidaListaConversao;
        }

        private static UnidadeMedidaConversao ProjectModelAsConversao(UnidadeDeMedida unidadeMedida)
        {
            try
            {
                var unidadeMedidaConversao = new UnidadeMedidaConversao();
                unidadeMedidaConversao.SetarUnidadeMedida(unidadeMedida.Id, unidadeMedida.Descricao, unidadeMedida.Sigla);

                return unidadeMedidaConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(unidadeMedida);
                throw new Exception(string.Format("{0} - Id Unidade de Medida - {1}", ex.Message, unidadeMedida.Id), ex.InnerException);
            }
        }
    }
}
