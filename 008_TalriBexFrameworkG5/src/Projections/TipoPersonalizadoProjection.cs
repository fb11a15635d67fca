/*
 * Converts CampoPersonalizado models to TipoPersonalizadoConversao objects and passes Modulo and
 * Mascara on as their string forms. The extension converts and builds every item up front. An item
 * that fails is logged and rethrown with its Id.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections
{
    public static class TipoPersonalizadoProjection
    {
        public static IEnumerable<TipoPersonalizadoConversao> ProjectListModelAsConversao(this IEnumerable<CampoPersonalizado> tiposPersonalizados)
        {
            return tiposPersonalizados.Select(tipoPersonalizado => { return ProjectModelAsConversao(tipoPersonalizado); }).ToList();
        }

        private static TipoPersonalizadoConversao ProjectModelAsConversao(CampoPersonalizado tipoPersonalizado)
        {
            try
            {
                var tipoPersonalizadoConversao = new TipoPersonalizadoConversao();
                // Modulo and Mascara are read through ToString. If either is null, the call throws
                // NullReferenceException, which the catch below wraps with the Id.
                tipoPersonalizadoConversao.SetarTipoPersonalizado(tipoPersonalizado.Id, tipoPersonalizado.Descricao, tipoPersonalizado.Modulo.ToString(), tipoPersonalizado.Mascara.ToString());

                return tipoPersonalizadoConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tipoPersonalizado);
                throw new Exception(string.Format("{0} - Id Tipo Personalizado - {1}", ex.Message, tipoPersonalizado.Id), ex.InnerException);
            }
        }
    }
}
