using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Surcharge on a value, entered as a percentage of it, as an amount or as the final value;
    /// each entry recomputes the other two: 10% on 100 is a surcharge of 10 and a final value of
    /// 110. Retorno is the surcharge.
    /// </summary>
    public class AcrescimoDialogoDataContext : DialogoDataContext
    {
        private bool _calculando;

        protected AcrescimoDialogoDataContext()
        {
        }

        protected AcrescimoDialogoDataContext(decimal valorOriginal, Func<IDialogo, Task<bool>> func)
            : base(string.Empty, false, HorizontalAlignment.Center, true)
        {
            ValorOriginal = valorOriginal;
            Func = func;
            ValorFinal = valorOriginal;
        }

        public override string Titulo => "Acréscimo";

        public decimal ValorOriginal { get; set; }

        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value, () => Calcular(nameof(Percentual))); }
        }

        public decimal Acrescimo
        {
            get { return GetProperty(() => Acrescimo); }
            set { SetProperty(() => Acrescimo, value, () => Calcular(nameof(Acrescimo))); }
        }

        public decimal ValorFinal
        {
            get { return GetProperty(() => ValorFinal); }
            set { SetProperty(() => ValorFinal, value, () => Calcular(nameof(ValorFinal))); }
        }

        public decimal Retorno => Acrescimo;

        public bool FocoNoPercentual
        {
            get { return GetProperty(() => FocoNoPercentual); }
            set { SetProperty(() => FocoNoPercentual, value); }
        }

        public override void ControlarFoco()
        {
            FocoNoPercentual = !FocoNoPercentual;
        }

        /// <summary>
        /// Recomputes the fields the user did not type from the one typed (campo), once: the
        /// changes made here do not start another round.
        /// </summary>
        private void Calcular(string campo)
        {
            if (_calculando)
                return;

            _calculando = true;
            if (campo == nameof(Percentual))
                Acrescimo = Math.Round(ValorOriginal * Percentual / 100m, 2);
            if (campo == nameof(ValorFinal))
                Acrescimo = ValorFinal - ValorOriginal;
            if (campo != nameof(Percentual))
                Percentual = ValorOriginal == 0 ? 0 : Math.Round(Acrescimo / ValorOriginal * 100m, 2);
            if (campo != nameof(ValorFinal))
                ValorFinal = ValorOriginal + Acrescimo;
            _calculando = false;
        }

        public static AcrescimoDialogoDataContext Criar()
        {
            return new AcrescimoDialogoDataContext();
        }

        public AcrescimoDialogoDataContext ComValorOriginal(decimal valorOriginal)
        {
            ValorOriginal = valorOriginal;
            return this;
        }

        public AcrescimoDialogoDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        public AcrescimoDialogoDataContext Build()
        {
            return new AcrescimoDialogoDataContext(ValorOriginal, Func);
        }
    }
}
