/*
 * Computes the interstate tax values for an item whose tax base is reduced. These are the
 * destination base, the poverty-fund value, and the internal tax difference split between
 * destination and origin states. Every value starts from the inherited ValorBaseCalculo. The
 * Item's FormulaDifal decides whether that base is used as-is or grossed up. Getters recompute on
 * every read and cache nothing.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoInterestadual : PercentualTributadoComReducaoBaseCalculo, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        #region Propriedades

        /// <summary>
        /// For a null Item, a null FormulaDifal, or a DifalPorFora formula, this is just
        /// ValorBaseCalculo. Otherwise the interstate tax is removed and the rest is grossed up by
        /// the internal rate.
        /// </summary>
        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                decimal valorICMSInterestadual;

                var formulaDifal = Item?.FormulaDifal;
                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                    return ValorBaseCalculo;

                valorICMSInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Example: base 1000, interstate tax 120, PercentualInterno 18 gives (1000 - 120)
                // / 0.82 ≈ 1073.17. A PercentualInterno of 100 makes the divisor zero and throws
                // DivideByZeroException.
                return HelperDecimal.ArredondarParaDuasCasasDecimais((ValorBaseCalculo - valorICMSInterestadual) / (1m - (PercentualInterno / 100)));
            }
        }

        public virtual decimal PercentualICMSInterestadual
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return PercentualInterestadualService.ObterPercentualInterestadual(Item);
            }
        }

        public virtual decimal PercentualPartilha
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unlike the null-tolerant Item?. checks elsewhere, this dereferences Item
                // directly, so a null Item throws here.
                return PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora);
            }
        }

        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ValorBaseCalculo;
            }
        }

        /// <summary>
        /// Set only through the protected setter, so it stays 0 unless this class or a subclass
        /// assigns it.
        /// </summary>
        public virtual decimal PercentualFundoCombatePobreza
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }

        public virtual decimal ValorICMSFundoCombatePobreza
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobreza);
            }
        }

        public virtual decimal PercentualInterno
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }

        /// <summary>
        /// Internal tax difference that feeds both state shares; a PercentualInterno of zero or
        /// below yields 0.
        /// </summary>
        private decimal ValorICMSInterno
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (PercentualInterno <= 0)
                    return 0m;

                var formulaDifal = Item?.FormulaDifal;
                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, (PercentualInterno - PercentualICMSInterestadual));

                var valorICMSInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Internal tax on the grossed-up base, minus interstate tax computed on the
                // original base.
                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorICMSInterestadual;
            }
        }

        public virtual decimal ValorICMSUFDestinatario
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return CalculoService.CalcularValorImposto(ValorICMSInterno, PercentualPartilha);
            }
        }

        public virtual decimal ValorICMSUFRemetente
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Uses the complement of PercentualPartilha, so with partilha 100 the origin
                // state's rate here is 0.
                return CalculoService.CalcularValorImposto(ValorICMSInterno, (100 - PercentualPartilha));
            }
        }
        #endregion

        #region Construtor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualTributadoComReducaoBaseCalculoInterestadual()
        {
        }
        #endregion
    }
}
