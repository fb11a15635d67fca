/*
 * Projects units of measure into a single UnidadeMedidaListaConversao, adding one
 * UnidadeMedidaConversao per source item with its id, description and abbreviation.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServiceG5.Objects.UnidadesMedida;

namespace TalriBex.FrameworkG5.Projections
{
    public static class UnidadeMedidaProjection
    {
        /// <summary>
        /// This returns the aggregate rather than a sequence. The loop is eager, so a failing item
        /// stops the conversion and no partial aggregate comes back.
        /// </summary>
        public static UnidadeMedidaListaConversao ProjectListModelAsConversao(this IEnumerable<UnidadeMedida> unidadesMedidas)
        {
            var unidadesMedidasConversao = new UnidadeMedidaListaConversao();

            foreach (var unidadeMedida in unidadesMedidas)
            {
                unidadesMedidasConversao.AdicionarUnidadeMedida(ProjectModelAsConversao(unidadeMedida));
            }

            return unidadesMedidasConversao;
        }

        private static UnidadeMedidaConversao ProjectModelAsConversao(UnidadeMedida unidadeMedida)
        {
            try
            {
                var unidadeMedidaConversao = new UnidadeMedidaConversao();

                unidadeMedidaConversao.SetarUnidadeMedida(unidadeMedida.Id, unidadeMedida.Descricao, unidadeMedida.Sigla);

                return unidadeMedidaConversao;
            }
            catch (Exception exception)
            {
                // The failing unit is logged and the exception rethrown with its id appended to
                // the message.
                ErrorInfo.GerarLog(unidadeMedida);
                throw new Exception($"{exception.Message} - Id Unidade de Medida - {unidadeMedida.Id}", exception.InnerException);
            }
        }
    }
}
