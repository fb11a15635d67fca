/*
 * Wraps one day of the week for a recurrence picker. The day and its display text are fixed at
 * construction, while the bindable Selecionado flag raises change notifications whenever it is
 * toggled.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Infraestrutura.ViewModels.Recorrencia
{
    public class DiaSemanaRecorrenciaViewModel : BindableBase
    {
        public DiaSemanaRecorrenciaViewModel(DayOfWeek dia)
        {
            Dia = dia;
            Descricao = HelperDateTime.ObterDescricaoDiaDaSemana(dia);
        }

        public DayOfWeek Dia { get; }
        public string Descricao { get; }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }
    }
}
