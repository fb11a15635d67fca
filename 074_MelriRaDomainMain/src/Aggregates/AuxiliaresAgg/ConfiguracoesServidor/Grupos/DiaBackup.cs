/*
 * Narrows a backup time so it also applies on just one weekday.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public class DiaBackup : HorarioBackup
    {
        private DayOfWeek dia;

        public DiaBackup(DayOfWeek dia, int hora, int minuto) : base(hora, minuto)
        {
            Dia = dia;
        }

        public virtual DayOfWeek Dia
        {
            get { return dia; }
            protected set { dia = value; }
        }

        /// <summary>
        /// A date passes only when the base hour-and-minute check succeeds and its DayOfWeek equals
        /// Dia, because &amp;&amp; needs both to hold.
        /// </summary>
        public override bool ValidarHorario(DateTime data)
        {
            return base.ValidarHorario(data) && data.DayOfWeek == Dia;
        }
    }
}
