/*
 * Stores one id and date-and-time point, used by Jornada for opening and closing.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Jornadas
{
    public class JornadaPeriodo
    {
        public int Id { get; set; }
        public DateTime DataHora { get; set; }
    }
}
