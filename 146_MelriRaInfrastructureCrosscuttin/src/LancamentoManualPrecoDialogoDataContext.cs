/*
 * Holds the state of the manual price entry dialog, with the same Criar, Com and Build chain as
 * the other dialog contexts. ValorFinal and FocoNoValor are change-notifying properties for
 * binding, and ControlarFoco flips FocoNoValor. Build passes only Func into the new instance, so
 * ValorFinal and UsaEcf set on the builder object stay on the builder.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class LancamentoManualPrecoDialogoDataContext : DialogoDataContext
    {
        protected LancamentoManualPrecoDialogoDataContext() {}

        /// <summary>
        /// Only this constructor supplies the fixed base settings; Criar uses the empty one.
        /// </summary>
        protected LancamentoManualPrecoDialogoDataContext(Func<IDialogo, Task<bool>> func)
            : base(string.Empty, false, HorizontalAlignment.Center, true)
        {
            Func = func;
        }

        public override string Titulo => "Lançamento manual de preço";

        public bool FocoNoValor
        {
            get => GetProperty(() => FocoNoValor);
            set => SetProperty(() => FocoNoValor, value);
        }

        public decimal ValorFinal
        {
            get => GetProperty(() => ValorFinal);
            set => SetProperty(() => ValorFinal, value);
        }

        /// <summary>
        /// Each call inverts the flag, so every call produces a real value change and a property
        /// notification, whatever the previous state was.
        /// </summary>
        public override void ControlarFoco() { FocoNoValor = !FocoNoValor; }

        public static LancamentoManualPrecoDialogoDataContext Criar() { return new LancamentoManualPrecoDialogoDataContext(); }

        public LancamentoManualPrecoDialogoDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        /// <summary>
        /// Plain property without change notification.
        /// </summary>
        public bool UsaEcf { get; set; }

        public LancamentoManualPrecoDialogoDataContext Build() { return new LancamentoManualPrecoDialogoDataContext(Func); }
    }
}
