using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Exceptions;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    /// <summary>
    /// Backup slot on a single weekday, adding the day on top of the hour and minute checked by
    /// HorarioBackup.
    /// </summary>
    public partial class DiaBackup : HorarioBackup
    {
        #region .: CONSTRUTORES :.

        /// <summary>
        /// Construtor do DiaBackup.
        /// </summary>
        /// <param name="dia">Dia do backup.</param>
        /// <param name="hora">Hora do backup.</param>
        /// <param name="minuto">Min do backup.</param>
        public DiaBackup(DayOfWeek dia, int hora, int minuto) : base(hora, minuto)
        {
            // The hour and minute ranges are left to the base constructor; any DayOfWeek value is
            // accepted here.
            Dia = dia;
        }
        #endregion
        #region .: PROPRIEDADES :.
        #endregion
        #region .: MÉTODOS :.
        #endregion
    }
}
