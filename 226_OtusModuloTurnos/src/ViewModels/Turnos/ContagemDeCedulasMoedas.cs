/*
 * Counts banknotes and coins for a cash tally and keeps a running cash total. When a count
 * property actually changes, it sets its matching Valor property to count times face value and
 * then calls ObterSomatoriaReal. That method sums all thirteen Valor properties into TotalEspecie
 * and raises AtualizouTotalEspecieEvent with the sum, so a listener can follow the total through
 * one event instead of watching every property. Setting TotalEspecie or a Valor property directly
 * recomputes nothing and raises no event; the next count change or an explicit ObterSomatoriaReal
 * call rebuilds the total from the Valor properties.
 */
using System;
using DevExpress.Mvvm;

namespace Otus.Modulo.Turnos.ViewModels.Turnos
{
    public class ContagemDeCedulasMoedas : BindableBase
    {
        /// <summary>
        /// Holds whatever was last assigned. A value set from outside stands until the first count
        /// change, which replaces it with the sum of the Valor properties; at that point all of
        /// them are zero except the one just changed.
        /// </summary>
        public decimal TotalEspecie
        {
            get { return GetProperty(() => TotalEspecie); }
            set { SetProperty(() => TotalEspecie, value); }
        }

        public int Moeda01
        {
            get { return GetProperty(() => Moeda01); }
            set
            {
                // The callback runs only when the new count differs from the stored one, so
                // entering the same count again neither recomputes the total nor raises the event.
                // Example: 7 coins give 7 × 0.01m = 0.07 exactly, because decimal keeps cents
                // without binary rounding.
                SetProperty(() => Moeda01, value, () =>
                {
                    ValorMoeda01 = Moeda01*0.01m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorMoeda01
        {
            get { return GetProperty(() => ValorMoeda01); }
            set { SetProperty(() => ValorMoeda01, value); }
        }

        public int Moeda05
        {
            get { return GetProperty(() => Moeda05); }
            set
            {
                SetProperty(() => Moeda05, value, () =>
                {
                    // Example: 3 coins give 3 × 0.05m = 0.15, and TotalEspecie rises by 0.15 if
                    // the count was zero before.
                    ValorMoeda05 = Moeda05 * 0.05m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorMoeda05
        {
            get { return GetProperty(() => ValorMoeda05); }
            set { SetProperty(() => ValorMoeda05, value); }
        }

        public int Moeda10
        {
            get { return GetProperty(() => Moeda10); }
            set
            {
                SetProperty(() => Moeda10, value, () =>
                {
                    ValorMoeda10 = Moeda10 * 0.10m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorMoeda10
        {
            get { return GetProperty(() => ValorMoeda10); }
            set { SetProperty(() => ValorMoeda10, value); }
        }

        public int Moeda25
        {
            get { return GetProperty(() => Moeda25); }
            set
            {
                SetProperty(() => Moeda25, value, () =>
                {
                    // Example: 4 coins give 1.00. With Cedula10 at 2 (20.00) and every other count
                    // zero, TotalEspecie becomes 21.00.
                    ValorMoeda25 = Moeda25 * 0.25m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorMoeda25
        {
            get { return GetProperty(() => ValorMoeda25); }
            set { SetProperty(() => ValorMoeda25, value); }
        }

        public int Moeda50
        {
            get { return GetProperty(() => Moeda50); }
            set
            {
                SetProperty(() => Moeda50, value, () =>
                {
                    ValorMoeda50 = Moeda50 * 0.50m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorMoeda50
        {
            get { return GetProperty(() => ValorMoeda50); }
            set { SetProperty(() => ValorMoeda50, value); }
        }

        public int Moeda1
        {
            get { return GetProperty(() => Moeda1); }
            set
            {
                SetProperty(() => Moeda1, value, () =>
                {
                    ValorMoeda1 = Moeda1 * 1.00m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorMoeda1
        {
            get { return GetProperty(() => ValorMoeda1); }
            set { SetProperty(() => ValorMoeda1, value); }
        }

        /// <summary>
        /// The notes follow the same pattern as the coins: each change sets its own value and then
        /// re-adds the whole sum, rather than adjusting the total by the difference.
        /// </summary>
        public int Cedula2
        {
            get { return GetProperty(() => Cedula2); }
            set
            {
                SetProperty(() => Cedula2, value, () =>
                {
                    ValorCedula2 = Cedula2 * 2.00m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorCedula2
        {
            get { return GetProperty(() => ValorCedula2); }
            set { SetProperty(() => ValorCedula2, value); }
        }

        public int Cedula5
        {
            get { return GetProperty(() => Cedula5); }
            set
            {
                SetProperty(() => Cedula5, value, () =>
                {
                    ValorCedula5 = Cedula5 * 5.00m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorCedula5
        {
            get { return GetProperty(() => ValorCedula5); }
            set { SetProperty(() => ValorCedula5, value); }
        }

        public int Cedula10
        {
            get { return GetProperty(() => Cedula10); }
            set
            {
                SetProperty(() => Cedula10, value, () =>
                {
                    ValorCedula10 = Cedula10 * 10.00m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorCedula10
        {
            get { return GetProperty(() => ValorCedula10); }
            set { SetProperty(() => ValorCedula10, value); }
        }

        public int Cedula20
        {
            get { return GetProperty(() => Cedula20); }
            set
            {
                SetProperty(() => Cedula20, value, () =>
                {
                    ValorCedula20 = Cedula20 * 20.00m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorCedula20
        {
            get { return GetProperty(() => ValorCedula20); }
            set { SetProperty(() => ValorCedula20, value); }
        }

        public int Cedula50
        {
            get { return GetProperty(() => Cedula50); }
            set
            {
                SetProperty(() => Cedula50, value, () =>
                {
                    ValorCedula50 = Cedula50 * 50.00m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorCedula50
        {
            get { return GetProperty(() => ValorCedula50); }
            set { SetProperty(() => ValorCedula50, value); }
        }

        public int Cedula100
        {
            get { return GetProperty(() => Cedula100); }
            set
            {
                SetProperty(() => Cedula100, value, () =>
                {
                    ValorCedula100 = Cedula100 * 100.00m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorCedula100
        {
            get { return GetProperty(() => ValorCedula100); }
            set { SetProperty(() => ValorCedula100, value); }
        }

        public int Cedula200
        {
            get { return GetProperty(() => Cedula200); }
            set
            {
                SetProperty(() => Cedula200, value, () =>
                {
                    ValorCedula200 = Cedula200 * 200.00m;

                    ObterSomatoriaReal();
                });
            }
        }

        public decimal ValorCedula200
        {
            get { return GetProperty(() => ValorCedula200); }
            set { SetProperty(() => ValorCedula200, value); }
        }

        /// <summary>
        /// Raised after every recomputation, with the new TotalEspecie as the argument and this
        /// counting object as the sender.
        /// </summary>
        public event EventHandler<decimal> AtualizouTotalEspecieEvent;

        protected virtual void OnAtualizouTotalEspecieEvent(decimal e)
        {
            // With no subscriber the ?. skips the call, so counts can change before any listener
            // attaches.
            AtualizouTotalEspecieEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Public so that a caller can rebuild the total on demand. It adds all thirteen values
        /// each time rather than applying a delta, so a Valor property set directly from outside is
        /// also picked up here. Example: ValorMoeda25 0.75 + ValorCedula10 20.00 + ValorCedula50
        /// 50.00 = 70.75.
        /// </summary>
        public void ObterSomatoriaReal()
        {
            TotalEspecie = ValorMoeda01 + ValorMoeda05 + ValorMoeda10 + ValorMoeda25 + ValorMoeda50 + ValorMoeda1 + ValorCedula2 +
                           ValorCedula5 + ValorCedula10 + ValorCedula20 + ValorCedula50 + ValorCedula100 + ValorCedula200;

            // Fires even when the sum equals the previous total, because the event is raised
            // unconditionally after the assignment.
            OnAtualizouTotalEspecieEvent(TotalEspecie);
        }
    }
}
