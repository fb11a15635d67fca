/*
 * Converts shifts (Turno) into TurnoConversao, setting the identity and the opening data, and
 * adding the closing totals when a closing exists. Only the first entry of TurnoFechamentos is
 * used.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Turnos;
using TalriBex.ServiceG5.Objects.Turnos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Turnos
{
    public static class TurnoProjection
    {
        public static IEnumerable<TurnoConversao> ProjectListModelAsConversao(this IEnumerable<Turno> turnos)
        {
            return turnos.Select(ProjectModelAsConversao);
        }

        public static TurnoConversao ProjectModelAsConversao(this Turno turno)
        {
            try
             {
                // An empty collection gives null here, and the shift is then returned without
                // closing data.
                var turnoFechamento = turno.TurnoFechamentos.FirstOrDefault();

                var turnoConversao = new TurnoConversao();
                turnoConversao.SetarTurno(turno.Id, turno.UsuarioId);

                // The opening's supply amount comes from the closing record, so a shift with no
                // closing gets 0m. TurnoAbertura must be non-null, or this throws into the catch.
                turnoConversao.SetarTurnoAbertura(turno.TurnoAbertura.DataHoraAbertura, turnoFechamento?.Suprimento ?? 0m);

                if ((turnoFechamento) == null)
                {
                    return turnoConversao;
                }

                // Passes the closing time together with the TotalEspecie, Cartao, Cheque and Vale
                // totals.
                turnoConversao.SetarTurnoFechamento(turnoFechamento.DataHoraFechamento, turnoFechamento.TotalEspecie,
                    turnoFechamento.Cartao, turnoFechamento.Cheque, turnoFechamento.Vale);

                return turnoConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(turno);
                throw new Exception($"{ex.Message} - Id Turno - {turno.Id}", ex.InnerException);
            }
        }
    }
}
