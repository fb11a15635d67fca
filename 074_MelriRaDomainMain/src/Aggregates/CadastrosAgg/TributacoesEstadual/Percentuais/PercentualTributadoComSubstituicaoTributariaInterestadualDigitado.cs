/*
 * Works out interstate ICMS on a typed-in base value: the rate difference between the internal and
 * interstate rates, split between the destination and origin states, and an amount for the
 * poverty-combat fund. A missing item or formula is treated the same as DifalPorFora, so the base
 * is used as typed in. Any other formula rebuilds the base before the internal rate is applied.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComSubstituicaoTributariaInterestadualDigitado :
      PercentualTributadoComSubstituicaoTributariaDigitado,
      IPercentualInterestadual,
      IPercentualInterno,
      IPercentualFundoCombatePobreza
    {

        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }
        public virtual decimal BaseCalculoFundoCombatePobreza { get => ValorBaseCalculo; }

        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                decimal valorBaseCalculoUFRemetente;
                // With DifalPorFora, or with no item or formula, the typed base is used unchanged.
                if (Item?.FormulaDifal?.Is<DifalPorFora>() ?? true)
                    return ValorBaseCalculo;

                var valorICMSInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Takes out the interstate tax and grosses up by the internal rate. For example, a
                // base of 100, an interstate tax of 12 and an internal rate of 18 give (100 - 12)
                // / (1 - 0.18) = 107.317..., which is then passed through the helper.
                valorBaseCalculoUFRemetente = HelperDecimal.ArredondarParaDuasCasasDecimais((ValorBaseCalculo - valorICMSInterestadual) / (1 - (PercentualInterno / 100)));

                return valorBaseCalculoUFRemetente;
            }
        }

        public virtual decimal PercentualICMSInterestadual { get => PercentualInterestadualService.ObterPercentualInterestadual(Item); }
        /// <summary>
        /// The split percentage depends on the item's date and time.
        /// </summary>
        public virtual decimal PercentualPartilha { get => PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora); }
        public virtual decimal ValorICMSFundoCombatePobreza { get => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobreza); }

        private decimal ValorDiferencialAliquota
        {
            get
            {
                // A zero or negative internal rate means there is no difference to share.
                if (PercentualInterno <= 0)
                    return 0;

                if (Item?.FormulaDifal?.Is<DifalPorFora>() ?? true)
                    return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualInterno - PercentualICMSInterestadual);

                var valorICMSInterestadual = CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualICMSInterestadual);

                // Applies the internal rate to the rebuilt base, then subtracts the interstate tax
                // worked out on the original base.
                return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - valorICMSInterestadual;
            }
        }

        public virtual decimal ValorICMSUFDestinatario
        {
            // The destination and origin shares use the same difference, with percentages that add
            // up to 100.
            get =>
            CalculoService.CalcularValorImposto(ValorDiferencialAliquota
               , PercentualPartilha);
        }

        public virtual decimal  ValorICMSUFRemetente
        {
          get=>
            CalculoService.CalcularValorImposto(ValorDiferencialAliquota
              , 100 - PercentualPartilha);
        }


        #region Ctor

        public PercentualTributadoComSubstituicaoTributariaInterestadualDigitado()
        {
            ConfigurarSnapshots(this);
        }

        #endregion


    }
}
