/*
 * Builds a backup schedule fluently. Each Setar method stores one value and returns the same
 * factory so calls can be chained, and Criar picks the result type.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public class HorarioBackupFactory
    {
        private int _hora;
        private int _minuto;
        private int _dia;

        public HorarioBackupFactory()
        {
            // A day of -1 means no day, so Criar returns a plain HorarioBackup; hour and minute
            // start at 0.
            _dia = -1;
            _hora = 0;
            _minuto = 0;
        }

        public virtual HorarioBackupFactory SetarHora(int hora)
        {
            _hora = hora;
            return this;
        }

        public virtual HorarioBackupFactory SetarMinuto(int minuto)
        {
            _minuto = minuto;
            return this;
        }

        public virtual HorarioBackupFactory SetarDia(int dia)
        {
            _dia = dia;
            return this;
        }

        public virtual HorarioBackup Criar()
        {
            // Any other day is cast to DayOfWeek, so SetarDia(1).SetarHora(3) yields a Monday
            // DiaBackup at 03:00.
            return _dia == -1 ? new HorarioBackup(_hora, _minuto) : new DiaBackup((DayOfWeek)_dia, _hora, _minuto);
        }
    }
}
