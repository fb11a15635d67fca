/*
 * Holds the state of a dialog for typing a whole number by hand, built through a fluent builder.
 * Criar returns a bare instance from the protected parameterless constructor, the Com methods fill
 * its properties and return the same object for chaining, and Build copies those values into a
 * second instance through the full constructor, which also fixes the base dialog settings.
 * ValorCampo goes through GetProperty/SetProperty so bound views get change notification, while
 * the other properties are plain auto-properties.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class LancamentoManualInteiroDialogoDataContext : DialogoDataContext
    {
        protected LancamentoManualInteiroDialogoDataContext() {}

        /// <summary>
        /// Only this constructor passes the fixed base settings; instances from Criar keep whatever
        /// the base parameterless constructor sets.
        /// </summary>
        protected LancamentoManualInteiroDialogoDataContext(Func<IDialogo, Task<bool>> func, string tituloCampo, int valorCampo, int valorMinimo, int valorMaximo)
            : base(string.Empty, false, HorizontalAlignment.Center, true)
        {
            Func = func;
            TituloCampo = tituloCampo;
            ValorCampo = valorCampo;
            ValorMinimo = valorMinimo;
            ValorMaximo = valorMaximo;
        }

        public override string Titulo => "Lançamento manual";
        public string TituloCampo { get; set; }

        public int ValorMinimo { get; set; }

        public int ValorMaximo { get; set; }

        public int ValorCampo
        {
            get => GetProperty(() => ValorCampo);
            set => SetProperty(() => ValorCampo, value);
        }

        /// <summary>
        /// Reads the live ValorCampo, so the result is whatever the user last left in the field.
        /// </summary>
        public int Retorno => ValorCampo;
        
        public static LancamentoManualInteiroDialogoDataContext Criar() { return new LancamentoManualInteiroDialogoDataContext(); }

        public LancamentoManualInteiroDialogoDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        public LancamentoManualInteiroDialogoDataContext ComTituloCampo(string tituloCampo)
        {
            TituloCampo = tituloCampo;
            return this;
        }

        public LancamentoManualInteiroDialogoDataContext ComValorCampo(int valorCampo)
        {
            ValorCampo = valorCampo;
            return this;
        }

        public LancamentoManualInteiroDialogoDataContext ComValorMinimo(int valorMinimo)
        {
            ValorMinimo = valorMinimo;
            return this;
        }

        public LancamentoManualInteiroDialogoDataContext ComValorMaximo(int valorMaximo)
        {
            ValorMaximo = valorMaximo;
            return this;
        }

        /// <summary>
        /// Returns a new object, so the builder and the dialog are separate instances; for example,
        /// calling ComValorCampo(5) on the builder after Build leaves the built dialog's ValorCampo
        /// unchanged.
        /// </summary>
        public LancamentoManualInteiroDialogoDataContext Build() { return new LancamentoManualInteiroDialogoDataContext(Func, TituloCampo, ValorCampo, ValorMinimo, ValorMaximo); }
    }
}
