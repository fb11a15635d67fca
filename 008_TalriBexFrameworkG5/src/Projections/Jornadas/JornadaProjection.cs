/*
 * Converts service-layer work shifts (jornadas) into JornadaConversao models. The status and the
 * closing time are derived from whether a closing record exists. Errors are logged with the shift
 * and rethrown with its Id.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Jornadas;
using TalriBex.Framework.Models.Jornadas;
using System;
using System.Collections.Generic;
using System.Linq;
using JornadaObject = TalriBex.ServiceG5.Objects.Jornadas.Jornada;

namespace TalriBex.FrameworkG5.Projections.Jornadas
{
    public static class JornadaProjection
    {
        public static IEnumerable<JornadaConversao> ProjectListModelAsConversao(this IEnumerable<JornadaObject> jornadas)
            => jornadas.Select(ProjectModelAsConversao);

        /// <summary>
        /// Public, so a single shift can be projected without the list overload.
        /// </summary>
        public static JornadaConversao ProjectModelAsConversao(this JornadaObject jornada)
        {
            try
            {
                var jornadaAuxiliar = new JornadaConversao();
                // With a closing record, status is Fechada and that record's DataHora is used.
                // Without one, status is Aberta and the closing time is DateTime.MinValue.
                // JornadaAbertura must not be null.
                jornadaAuxiliar.SetarJornadada(jornada.Id, jornada.JornadaFechamento.IsNotNull() ? StatusJornada.Fechada : StatusJornada.Aberta, jornada.JornadaAbertura.DataHora, jornada.JornadaFechamento?.DataHora ?? DateTime.MinValue);
                return jornadaAuxiliar;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(jornada);
                throw new Exception($"{ex.Message} - Id Jornada - {jornada.Id}", ex.InnerException);
            }
        }
    }
}
