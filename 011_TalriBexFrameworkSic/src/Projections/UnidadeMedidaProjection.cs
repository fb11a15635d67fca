/*
 * Wraps converted units of measure in a UnidadeMedidaListaConversao. Each unit is built from its
 * id, description and code, with the active flag set to true.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServicesSic.Objects.Produtos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSic.Projections
{
    public static class UnidadeMedidaProjection
    {
        /// <summary>
        /// Retorna a lista de unidades de medida convertidas para o modelo JSON.
        /// </summary>
        /// <param name="unidadesMedida"></param>
        /// <returns></returns>
        public static UnidadeMedidaListaConversao ProjectListModelAsUnidadeMedidaConversao(this IEnumerable<UnidadeMedida> unidadesMedida)
        {
            UnidadeMedidaListaConversao unidadeMedidaListaConversao = new UnidadeMedidaListaConversao();
            // The list is materialized immediately. Failed conversions are not filtered out, so
            // each one leaves a null in UnidadesMedida at the position of its source unit.
            unidadeMedidaListaConversao.UnidadesMedida = unidadesMedida.Select(unidadeMedida => unidadeMedida.ProjectModelAsConversao()).ToList();

            return unidadeMedidaListaConversao;
        }

        /// <summary>
        /// Retorna a unidade de medida convertida para o modelo JSON.
        /// </summary>
        /// <param name="unidadeMedida"></param>
        /// <returns></returns> 
        private static UnidadeMedidaConversao ProjectModelAsConversao(this UnidadeMedida unidadeMedida)
        {
            try
            {
                UnidadeMedidaConversao unidadeMedidaConversao = new UnidadeMedidaConversao();
                // Any exception thrown by this setter, or while reading the unit's properties, is
                // caught below.
                unidadeMedidaConversao.SetarUnidadeMedida(unidadeMedida.Id, true, unidadeMedida.Descricao, unidadeMedida.Codigo);

                return unidadeMedidaConversao;
            }
            catch (Exception ex)
            {
                // Logs the type name, the message and the unit, then returns null instead of
                // rethrowing.
                ErrorInfo.AdicionarLog(nameof(UnidadeMedida), ex.Message, unidadeMedida);
                return null;
            }
        }
    }
}
