/*
 * One weekday's schedule, held as two entry/exit time pairs plus a separate work-hours total. All
 * times start at zero and the day starts at Monday.
 */
namespace MelriRa.Application.Main.Dto.Industrias.JornadasTrabalho
{
    using System;

    public class DiaTrabalhoDto
    {
        public TimeSpan HoraPrimeiraEntrada { get; set; } = TimeSpan.Zero;

        public TimeSpan HoraPrimeiraSaida { get; set; } = TimeSpan.Zero;

        public TimeSpan HoraSegundaEntrada { get; set; } = TimeSpan.Zero;

        public TimeSpan HoraSegundaSaida { get; set; } = TimeSpan.Zero;

        public DayOfWeek DiaSemana { get; set; } = DayOfWeek.Monday;

        /// <summary>
        /// Set on its own; nothing here derives it from the four times above.
        /// </summary>
        public TimeSpan HorasDeTrabalho { get; set; } = TimeSpan.Zero;
    }
}
