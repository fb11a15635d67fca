/*
 * Converts units of measure into UnidadeMedidaConversao items, copying the id, description and
 * abbreviation, and adds them one by one to a UnidadeMedidaListaConversao.
 */
namespace TalriBex.FrameworkRalnora.Projections
{
    using TalriBex.Framework.Errors;
    using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
    using TalriBex.ServiceRalnora.Objects.Estoques;
    using System;
    using System.Collections.Generic;

    public static class UnidadeMedidaProjection
    {
        /// <summary>
        /// Items are added as each is converted, but a failing item throws out of the method, so no
        /// list is returned; an empty input gives an empty list.
        /// </summary>
        public static UnidadeMedidaListaConversao ProjectListModelAsConversao(this IEnumerable<UnidadeDeMedida> unidadesDeMedidas)
        {
            var unidadesMedidasConversao = new UnidadeMedidaListaConversao();
            foreach (var unidadesDeMedida in unidadesDeMedidas)
            {
                unidadesMedidasConversao.AdicionarUnidadeMedida(ProjectModelAsConversao(unidadesDeMedida));
            }

            return unidadesMedidasConversao;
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
                // Logs the failing source, then rethrows with the unit's Id appended to the
                // message and ex.InnerException as the inner exception.
                ErrorInfo.GerarLog(unidadeMedida);
                throw new Exception($"{ex.Message} - Id Unidade de Medida - {unidadeMedida.Id}", ex.InnerException);
            }
        }
    }
}
