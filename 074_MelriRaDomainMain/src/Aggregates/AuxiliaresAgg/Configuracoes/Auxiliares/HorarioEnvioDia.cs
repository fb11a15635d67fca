/*
 * Holds one weekday's sending window: which day, whether sending is enabled on it, and the start
 * and end times of day.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class HorarioEnvioDia
    {
        /// <summary>
        /// Stores the four arguments unchanged, with no range or ordering check between horaInicio
        /// and horaFim.
        /// </summary>
        public HorarioEnvioDia(DayOfWeek diaSemana, Boolean habilitado, TimeSpan horaInicio, TimeSpan horaFim)
        {
            DiaSemana = diaSemana;
            Habilitado = habilitado;
            HoraInicio = horaInicio;
            HoraFim = horaFim;
        }
        /// <summary>
        /// Protected setters mean only this type and derived types can change these values after
        /// construction, while other code can only read them.
        /// </summary>
        public virtual DayOfWeek DiaSemana { get; protected set; }
        public virtual Boolean Habilitado { get; protected set; }
        public virtual TimeSpan HoraInicio { get; protected set; }
        public virtual TimeSpan HoraFim { get; protected set; }
        /// <summary>
        /// Leaves every property at its default: Sunday, false, and zero-length TimeSpans for both
        /// times.
        /// </summary>
        public HorarioEnvioDia()
        {
        }
    }
}
