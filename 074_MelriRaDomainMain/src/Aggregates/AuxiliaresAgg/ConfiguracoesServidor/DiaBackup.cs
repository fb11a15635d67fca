/*
 * Limits a backup schedule entry to a single weekday: a moment is accepted only when the inherited
 * time check passes and its weekday matches.
 */
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public partial class DiaBackup : HorarioBackup
    {
        private DayOfWeek dia;

        public virtual DayOfWeek Dia
        {
            get
            {
                return this.dia;
            }
            protected set
            {
                dia = value;
            }
        }

        public override bool ValidarHorario(DateTime data)
        {
            // The && short-circuits, so the weekday is compared only after the base check
            // succeeds.
            return base.ValidarHorario(data) && data.DayOfWeek == this.Dia;
        }
    }
}
