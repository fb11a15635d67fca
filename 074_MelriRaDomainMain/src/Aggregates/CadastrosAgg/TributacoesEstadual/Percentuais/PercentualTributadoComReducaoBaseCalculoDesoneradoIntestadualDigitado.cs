/*
 * Computes the ICMS rate differential on an interstate sale and splits it between the destination
 * and origin states. It also computes a poverty-fund charge on the same base. The base amount and
 * the item come from the inherited class. The interstate rate and the partition share are looked
 * up from the item through PercentualInterestadualService. Without a non-DifalPorFora formula, the
 * differential is the rate gap applied to the base. Otherwise a destination base is grossed up
 * first and the interstate tax is subtracted from the internal tax on it.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoDesoneradoIntestadualDigitado : PercentualTributadoComReducaoBaseCalculoDesoneradoDigitado, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }
        public virtual decimal PercentualInterno { get; protected set; }
        public virtual decimal BaseCalculoFundoCombatePobreza => ValorBaseCalculo;


        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A missing item or formula also takes this branch, so the plain base is used
                // unless some other formula is set.
                if (Item?.FormulaDifal?.Is<DifalPorFora>() ?? true)
                    return ValorBaseCalculo;

                var valorOutroValor = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Removes the interstate tax from the base and grosses the remainder up by the
                // internal rate: a remainder of 880 with PercentualInterno 18 is divided by 0.82,
                // giving 1073.17 after rounding.
                return HelperDecimal.ArredondarParaDuasCasasDecimais((ValorBaseCalculo - valorOutroValor) / (1 - (PercentualInterno / 100)));
            }
        }

        public virtual decimal PercentualICMSInterestadual { [MethodImpl(MethodImplOptions.NoInlining)] get => PercentualInterestadualService.ObterPercentualInterestadual(Item); }
        public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora);

        /// <summary>
        /// Calcula o valor do imposto do ICMS partilha
        /// </summary>
        private decimal ValorImpostoBaseDif
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A zero or negative internal rate gives no differential, which also zeroes both
                // state shares computed from it below.
                if (PercentualInterno <= decimal.Zero) return decimal.Zero;

                if (Item?.FormulaDifal?.Is<DifalPorFora>() ?? true)
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualInterno - PercentualICMSInterestadual);

                var valorICMS = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // The internal tax here is taken on the grossed-up destination base, while the
                // interstate tax stays on the original base.
                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorICMS;
            }
        }

        public virtual decimal ValorICMSFundoCombatePobreza => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobreza);

        public virtual decimal ValorICMSUFDestinatario => CalculoService.CalcularValorImposto(ValorImpostoBaseDif, PercentualPartilha);
        /// <summary>
        /// The origin state's share uses the complement of the destination's partition percentage
        /// over the same differential.
        /// </summary>
        public virtual decimal ValorICMSUFRemetente => CalculoService.CalcularValorImposto(ValorImpostoBaseDif, 100 - PercentualPartilha);
    }
}
