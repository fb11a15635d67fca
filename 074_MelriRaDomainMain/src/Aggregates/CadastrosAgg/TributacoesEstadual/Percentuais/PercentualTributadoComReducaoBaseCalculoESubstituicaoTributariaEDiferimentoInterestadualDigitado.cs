/*
 * Works out how the interstate tax difference is split between the destination and origin states,
 * plus a poverty-fund amount on the same base. ValorBaseCalculoUFDestinatario and CalculoFinal
 * pick one of two paths. With no item, no formula or a DifalPorFora formula, they use the plain
 * base. Otherwise they gross the base up by the internal rate. CalculoFinal yields the tax
 * difference, which ValorICMSUFDestinatario and ValorICMSUFRemetente divide using
 * PercentualPartilha and its complement.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoInterestadualDigitado : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoDigitado, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            get { return ValorBaseCalculo; }
        }

        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                // The single-base path returns the base unchanged, matching the branch chosen in
                // CalculoFinal.
                if (Item == null || Item.FormulaDifal == null || HelperObject.Is<DifalPorFora>(Item.FormulaDifal))
                    return ValorBaseCalculo;

                decimal valorICMSInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Removes the interstate tax and divides by one minus the internal rate. For
                // example, base 100, interstate tax 12 and internal rate 18 give 88 / 0.82 =
                // 107.317..., rounded to 107.32.
                return HelperDecimal.ArredondarParaDuasCasasDecimais((ValorBaseCalculo - valorICMSInterestadual) / (1 - (PercentualInterno / 100)));
            }
        }

        public virtual decimal PercentualICMSInterestadual
        {
            get { return PercentualInterestadualService.ObterPercentualInterestadual(Item); }
        }

        public virtual decimal PercentualPartilha
        {
            get { return PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora); }
        }

        public virtual decimal ValorICMSFundoCombatePobreza
        {
            get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobreza); }
        }

        private decimal CalculoFinal()
        {
            // A zero or negative internal rate means no difference is owed, so both state shares
            // come out from a zero amount.
            if (PercentualInterno <= 0)
                return 0;

            // The single-base path applies the gap between the internal and interstate rates
            // directly to the base.
            if (Item == null || Item.FormulaDifal == null || HelperObject.Is<DifalPorFora>(Item.FormulaDifal))
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualInterno - PercentualICMSInterestadual);

            decimal valor = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

            // The grossed-up path applies the internal rate to the grossed-up base, then subtracts
            // the interstate tax computed on the original base.
            return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valor;
        }

        public virtual decimal ValorICMSUFDestinatario
        {
            get { return CalculoService.CalcularValorImposto(CalculoFinal(), PercentualPartilha); }
        }

        public virtual decimal ValorICMSUFRemetente
        {
            // The origin state takes the rest of the difference, 100 minus the sharing percentage,
            // so the two state shares cover the same CalculoFinal amount.
            get { return CalculoService.CalcularValorImposto(CalculoFinal(), (100 - PercentualPartilha)); }
        }
    }
}
