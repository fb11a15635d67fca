/*
 * Computes the interstate ICMS difference owed on an item with a reduced, user-entered base, the
 * poverty-fund tax on that base, and how the difference is split between destination and origin
 * states. The item's formula chooses between the plain base, used when no formula is set or it is
 * DifalPorFora, and a recomputed destination base. The private helper yields the full difference,
 * which the two share properties divide by the date-based partition percentage and its complement.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoInterestadualDigitado :
        PercentualTributadoComReducaoBaseCalculoDigitado,
        IPercentualInterestadual,
        IPercentualInterno,
        IPercentualFundoCombatePobreza
    {
        #region Propriedades

        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }
        public virtual decimal PercentualInterno { get; protected set; }

        /// <summary>
        /// The poverty fund is charged on the operation's own base, without the destination
        /// recomputation.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza => this.ValorBaseCalculo;

        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                var formulaDifal = this.Item?.FormulaDifal;

                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                {
                    return this.ValorBaseCalculo;
                }

                var valorImpostoInterestadual = CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.PercentualICMSInterestadual);

                // Removes the interstate tax from the base and grosses it up by the internal rate:
                // a base of 100 with an interstate tax of 12 and an internal rate of 18 gives 88 /
                // 0.82, rounded to 107.32.
                return HelperDecimal.ArredondarParaDuasCasasDecimais((this.ValorBaseCalculo - valorImpostoInterestadual) / (1 - (this.PercentualInterno / 100)));
            }
        }

        public virtual decimal PercentualICMSInterestadual => PercentualInterestadualService.ObterPercentualInterestadual(this.Item);
        public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(this.Item.DataHora);
        public virtual decimal ValorICMSFundoCombatePobreza => CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.PercentualFundoCombatePobreza);

        public virtual decimal ValorICMSUFDestinatario
        {
            get
            {
                var valorImposto = _ValorICMSUFDestinatario();

                return CalculoService.CalcularValorImposto(valorImposto, this.PercentualPartilha);
            }
        }

        /// <summary>
        /// The origin state receives the complement of the partition percentage, applied to the
        /// same full difference.
        /// </summary>
        public virtual decimal ValorICMSUFRemetente => CalculoService.CalcularValorImposto(_ValorICMSUFDestinatario(), 100 - this.PercentualPartilha);


        #endregion

        #region Metodos

        private decimal _ValorICMSUFDestinatario()
        {
            // Without a positive internal rate there is no difference to charge, so both state
            // shares become zero.
            if (this.PercentualInterno <= 0)
                return 0;

            var formulaDifal = this.Item?.FormulaDifal;

            if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
            {
                return CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.PercentualInterno - this.PercentualICMSInterestadual);
            }

            var valorDeducao = CalculoService.CalcularValorImposto(this.ValorBaseCalculo, this.PercentualICMSInterestadual);

            var valorImpostoInterno = CalculoService.CalcularValorImposto(this.ValorBaseCalculoUFDestinatario, this.PercentualInterno);

            // Internal tax on the recomputed base minus the interstate tax on the original base.
            return valorImpostoInterno - valorDeducao;
        }

        #endregion
    }
}
