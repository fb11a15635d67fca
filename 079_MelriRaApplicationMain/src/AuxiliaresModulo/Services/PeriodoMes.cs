/*
 * Holds one month's label with its first and last days.
 */
using System;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class PeriodoMes
    {
        public string MesEAno { get; set; }
        public DateTime PrimeiroDia { get; set; }
        public DateTime UltimoDia { get; set; }
    }
}
