/*
 * Backs a manual entry dialog where the user types either a weight (Peso) or a final amount
 * (ValorFinal), and each recomputes the other from ValorUnitarioOriginal. Two flags keep the
 * setters from bouncing back and forth. Reading Retorno adjusts the weight so that weight times
 * unit price reaches the typed amount. Instances come from the Criar, Com and Build chain.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    using DevExpress.Mvvm;

    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class LancamentoManualDialogoDataContext : DialogoDataContext
    {
        /// <summary>
        /// Set by ValorFinal's setter just before it writes Peso, so Peso's setter skips
        /// recomputing ValorFinal; Peso's setter clears it again.
        /// </summary>
        private bool _informouValorFinal;

        private bool _informouPeso;

        /// <summary>
        /// True gives the weight 3 decimal places and false gives it 4. It is fixed at
        /// construction, so changing UsaEcf later has no effect on an existing instance.
        /// </summary>
        private readonly bool _usaEcf;

        protected LancamentoManualDialogoDataContext()
        {
        }

        protected LancamentoManualDialogoDataContext(decimal valorUnitarioOriginal, Func <Interfaces.IDialogo, Task<bool>> func, bool usaEcf)
            : base(string.Empty, false, System.Windows.HorizontalAlignment.Center, true)
        {
            Func = func;
            _usaEcf = usaEcf;
            ValorUnitarioOriginal = valorUnitarioOriginal;
        }

        public override string Titulo => "Lançamento manual";

        public decimal ValorUnitarioOriginal
        {
            get => GetProperty(() => ValorUnitarioOriginal);
            set => SetProperty(() => ValorUnitarioOriginal, value);
        }

        public bool FocoNoValor
        {
            get => GetProperty(() => FocoNoValor);
            set => SetProperty(() => FocoNoValor, value);
        }

        public decimal Peso
        {
            get => GetProperty(() => Peso);
            set
            {
                SetProperty(() => Peso, value);
                if (_informouValorFinal)
                {
                    _informouValorFinal = false;
                    return;
                }

                _informouPeso = true;
                // Example: Peso 2 at unit price 3.50 gives ValorFinal 7.00, and the flag makes
                // ValorFinal's setter return without writing Peso again.
                ValorFinal = HelperDecimal.TruncarDuasCasasDecimais(value * ValorUnitarioOriginal);
            }
        }

        public decimal ValorFinal
        {
            get => GetProperty(() => ValorFinal);
            set
            {
                SetProperty(() => ValorFinal, value);
                if (_informouPeso)
                {
                    _informouPeso = false;
                    return;
                }

                _informouValorFinal = true;
                // Example with ECF: ValorFinal 10.00 at unit price 3 gives Peso 3.333. A zero unit
                // price makes this division throw.
                Peso = _usaEcf ?
                    HelperDecimal.Arredondar(value / ValorUnitarioOriginal, 3) :
                    HelperDecimal.Arredondar(value / ValorUnitarioOriginal, 4);
            }
        }

        /// <summary>
        /// Reading this has side effects, because AjustarQuantidade rewrites Peso and, through
        /// Peso's setter, ValorFinal.
        /// </summary>
        public decimal Retorno
        {
            get
            {
                AjustarQuantidade();
                return Peso;
            }
        }

        private void AjustarQuantidade()
        {
            var novaQuantidade = Peso;
            if (ValorFinal > Peso * ValorUnitarioOriginal)
            {
                try
                {
                    novaQuantidade = HelperDecimal.TruncarValor(ValorFinal / ValorUnitarioOriginal, 3);
                }
                catch (Exception)
                {
                    // Any failure in the division, such as a zero unit price, leaves quantity 0,
                    // which skips the search and sets Peso to 0.
                    novaQuantidade = 0M;
                }

                if (novaQuantidade > 0M && ValorFinal > Peso * ValorUnitarioOriginal)
                {
                    // Adds one step in the last decimal place until the truncated total reaches
                    // ValorFinal, and steps back once if the total exceeds ValorFinal by more than
                    // a cent. Example with ECF, unit price 3 and ValorFinal 10.00: 3.333 gives
                    // 9.99, then 3.334 gives 10.00, so the loop keeps 3.334.
                    while (true)
                    {
                        var valorTotal = HelperDecimal.TruncarValor(novaQuantidade * ValorUnitarioOriginal, 2);
                        if (HelperDecimal.TruncarValor(valorTotal, 2) >= HelperDecimal.TruncarValor(ValorFinal, 2))
                        {
                            if (HelperDecimal.TruncarValor(valorTotal, 2) > HelperDecimal.TruncarValor(ValorFinal + 0.01m, 2))
                            {
                                novaQuantidade -= _usaEcf ? 0.001M : 0.0001M;
                            }
                            else
                            {
                                novaQuantidade = _usaEcf ? HelperDecimal.TruncarValor(novaQuantidade, 3) : HelperDecimal.TruncarValor(novaQuantidade, 4);
                            }

                            break;
                        }

                        novaQuantidade += _usaEcf ? 0.001M : 0.0001M;
                    }
                }
            }

            Peso = novaQuantidade;
        }

        public override void ControlarFoco()
        {
            // Toggling instead of setting the value to true makes every call an actual change of
            // the property.
            FocoNoValor = !FocoNoValor;
        }

        public static LancamentoManualDialogoDataContext Criar()
        {
            return new LancamentoManualDialogoDataContext();
        }

        public LancamentoManualDialogoDataContext ComValorUnitarioOriginal(decimal valorUnitarioOriginal)
        {
            ValorUnitarioOriginal = valorUnitarioOriginal;
            return this;
        }

        public LancamentoManualDialogoDataContext ComFunc(Func<Interfaces.IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        public LancamentoManualDialogoDataContext ComUsaEcf(bool comUsaEcf)
        {
            UsaEcf = comUsaEcf;
            return this;
        }

        public bool UsaEcf { get; set; }

        public LancamentoManualDialogoDataContext Build()
        {
            return new LancamentoManualDialogoDataContext(ValorUnitarioOriginal, Func, UsaEcf);
        }
    }
}
