/*
 * Records the DateTime at which a Turno was opened, with its key.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Turnos
{
    public class TurnoAbertura
    {
        public int Id { get; set; }
        public DateTime DataHoraAbertura { get; set; }
    }
}
