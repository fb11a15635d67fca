/*
 * Holds the settings for a custom installment plan: first due date, installment count, day
 * interval, and whether the due day is fixed. The constructor normalizes its inputs. Turning on
 * the fixed due day disables the interval field through a derived property.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Resources;

namespace Otus.Infraestrutura.ViewModels
{
	public class ParcelamentoPersonalizadoViewModel : ViewModelValidationBase
	{
        /// <summary>
        /// The default gap between due dates, used when no interval or a non-positive one is
        /// supplied.
        /// </summary>
        public const int IntervaloDiasPadrao = 30;

        public ParcelamentoPersonalizadoViewModel(DateTime primeiroVencimento, int numeroParcelas, int intervaloDias = IntervaloDiasPadrao)
        {
            // An unset date becomes today, and any other date loses its time, so 10:30 on a given
            // day becomes midnight of that day.
            PrimeiroVencimento = primeiroVencimento == DateTime.MinValue ? DateTime.Today : primeiroVencimento.Date;
            // For example, (MinValue, 0, -5) becomes today, 1 installment and 30 days; the setters
            // repeat none of these floors.
            NumeroParcelas = numeroParcelas > 0 ? numeroParcelas : 1;
            IntervaloDias = intervaloDias > 0 ? intervaloDias : IntervaloDiasPadrao;
        }

        public DateTime PrimeiroVencimento
        {
            get { return GetProperty(() => PrimeiroVencimento); }
            set { SetProperty(() => PrimeiroVencimento, value); }
        }

        public int NumeroParcelas
        {
            get { return GetProperty(() => NumeroParcelas); }
            set { SetProperty(() => NumeroParcelas, value); }
        }

        public int IntervaloDias
        {
            get { return GetProperty(() => IntervaloDias); }
            set { SetProperty(() => IntervaloDias, value); }
        }

        public bool FixarDiaVencimento
        {
            get { return GetProperty(() => FixarDiaVencimento); }
            // The extra callback raises a change for IntervaloDiasHabilitado, which has no setter
            // of its own and would otherwise never notify the view.
            set { SetProperty(() => FixarDiaVencimento, value, () => RaisePropertyChanged(() => IntervaloDiasHabilitado)); }
        }

        public bool IntervaloDiasHabilitado
        {
            get { return !FixarDiaVencimento; }
        }
	}
}
