/*
 * Converts AdmG4 custom-field records into the Conversor's custom types, one output per input,
 * copying the code and description and turning the module and mask into their string forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;

namespace TalriBex.FrameworkAdmG4.Projections
{
    public static class TipoPersonalizadoProjection
    {
        /// <summary>
        /// ToList converts every record at once, so the first failing record stops the whole call;
        /// an empty input yields an empty list.
        /// </summary>
        public static IEnumerable<TipoPersonalizadoConversao> ProjectListModelAsConversao(this IEnumerable<CampoPersonalizado> tiposPersonalizados)
        {
            return tiposPersonalizados.Select(tipoPersonalizado => ProjectModelAsConversao(tipoPersonalizado)).ToList();
        }

        #region Métodos Privados

        private static TipoPersonalizadoConversao ProjectModelAsConversao(CampoPersonalizado tipoPersonalizado)
        {
            try
            {
                var tipoPersonalizadoConversao = new TipoPersonalizadoConversao();
                // Destino and tipo receive the ToString of Modulo and Mascara, so whatever text
                // those values produce is what the Conversor stores.
                tipoPersonalizadoConversao.SetarTipoPersonalizado(codigo: tipoPersonalizado.Codigo,
                                                                  nome: tipoPersonalizado.Descricao,
                                                                  destino: tipoPersonalizado.Modulo.ToString(),
                                                                  tipo: tipoPersonalizado.Mascara.ToString());
                return tipoPersonalizadoConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tipoPersonalizado);
                throw new Exception($"{ex.Message} - Código Tipo Personalizado - {tipoPersonalizado.Codigo}", ex.InnerException);
            }
        }

        #endregion
    }
}
