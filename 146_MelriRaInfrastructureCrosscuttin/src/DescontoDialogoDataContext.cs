using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Discount on a value, entered as a percentage, as an amount or as the final value; each
    /// entry recomputes the other two. The percentage applies to ValorSemImposto, the base
    /// without taxes, and the discount comes off ValorOriginal: 10% of a base of 80 on a value of
    /// 100 is a discount of 8 and a final value of 92. Retorno is the discount.
    /// </summary>
    public class DescontoDialogoDataContext : DialogoDataContext
    {
        private bool _calculando;

        protected DescontoDialogoDataContext()
        {
        }

        protected DescontoDialogoDataContext(decimal valorOriginal, decimal valorSemImposto, Func<IDialogo, Task<bool>> func)
            : base(string.Empty, false, HorizontalAlignment.Center, true)
        {
            ValorOriginal = valorOriginal;
            ValorSemImposto = valorSemImposto;
            Func = func;
            ValorFinal = valorOriginal;
        }

        public override string Titulo => "Desconto";

        public decimal ValorOriginal { get; set; }

        public decimal ValorSemImposto { get; set; }

        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value, () => Calcular(nameof(Percentual))); }
        }

        public decimal Desconto
        {
            get { return GetProperty(() => Desconto); }
            set { SetProperty(() => Desconto, value, () => Calcular(nameof(Desconto))); }
        }

        public decimal ValorFinal
        {
            get { return GetProperty(() => ValorFinal); }
            set { SetProperty(() => ValorFinal, value, () => Calcular(nameof(ValorFinal))); }
        }

        public decimal Retorno => Desconto;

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
                Desconto = Math.Round(ValorSemImposto * Percentual / 100m, 2);
            if (campo == nameof(ValorFinal))
                Desconto = ValorOriginal - ValorFinal;
            if (campo != nameof(Percentual))
                Percentual = ValorSemImposto == 0 ? 0 : Math.Round(Desconto / ValorSemImposto * 100m, 2);
            if (campo != nameof(ValorFinal))
                ValorFinal = ValorOriginal - Desconto;
            _calculando = false;
        }

        public static DescontoDialogoDataContext Criar()
        {
            return new DescontoDialogoDataContext();
        }

        public DescontoDialogoDataContext ComValorOriginal(decimal valorOriginal)
        {
            ValorOriginal = valorOriginal;
            return this;
        }

        public DescontoDialogoDataContext ComValorSemImposto(decimal valorSemImposto)
        {
            ValorSemImposto = valorSemImposto;
            return this;
        }

        public DescontoDialogoDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        public DescontoDialogoDataContext Build()
        {
            return new DescontoDialogoDataContext(ValorOriginal, ValorSemImposto, Func);
        }
    }
}
