/*
 * Links a UsuarioId to one TurnoAbertura by id and to a sequence of TurnoFechamento records, each
 * of which points back through its TurnoId.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.Turnos
{
    public class Turno
    {
        public int Id { get; set; }

        public int UsuarioId { get; set; }

        public TurnoAbertura TurnoAbertura { get; set; }
        public int TurnoAberturaId { get; set; }

        public IEnumerable<TurnoFechamento> TurnoFechamentos { get; set; }
    }
}
