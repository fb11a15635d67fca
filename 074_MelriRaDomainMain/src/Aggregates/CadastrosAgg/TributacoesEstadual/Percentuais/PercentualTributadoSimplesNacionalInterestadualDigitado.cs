/*
 * Works out, for one item, the ICMS rate difference between the internal and interstate rates and
 * splits it between destination and origin states, plus a poverty-fund value, from two stored
 * percentages. Every other value is recomputed on each read from the inherited Item, static
 * services and the item's Difal formula, so it follows changes to the item without caching.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoSimplesNacionalInterestadualDigitado : PercentualTributadoSimplesNacionalDigitado,
                                                                           IPercentualInterestadual,
                                                                           IPercentualInterno,
                                                                           IPercentualFundoCombatePobreza
    {

        #region Propriedades mapeadas

        /// <summary>
        /// Stored percentage; only ValorICMSFundoCombatePobreza uses it, applied to the item's tax
        /// base.
        /// </summary>
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }
        public virtual decimal PercentualInterno { get; protected set; }

        #endregion

        #region Propriedades dinâmicas

        /// <summary>
        /// Unlike the other computed members, this one returns zero when no Item is set instead of
        /// reading through it.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            get
            {

                var itemValorCalculado = Item;
                if (itemValorCalculado == null)
                    return decimal.Zero;

                return itemValorCalculado.ValorParaCalculoBaseImposto;
            }
        }

        /// <summary>
        /// Without a formula, or with DifalPorFora, the destination base equals the item's base.
        /// Otherwise the interstate tax is removed and the rest grossed up by the internal rate.
        /// </summary>
        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {

                var formulaDifal = Item?.FormulaDifal;
                if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                    return Item.ValorParaCalculoBaseImposto;

                decimal valorBaseCalculoFundoCombatePobrezaDifalPorFora = CalculoService.CalcularValorImposto(Item.ValorParaCalculoBaseImposto, PercentualICMSInterestadual);

                // If the interstate tax on 1000 is 120 and PercentualInterno is 18, this gives 880
                // / 0.82 = 1073.17.
                return HelperDecimal.ArredondarParaDuasCasasDecimais((Item.ValorParaCalculoBaseImposto - valorBaseCalculoFundoCombatePobrezaDifalPorFora) / (decimal.One - PercentualInterno / new decimal(100)));
            }
        }

        public virtual decimal PercentualICMSInterestadual
        {
            get { return PercentualInterestadualService.ObterPercentualInterestadual(Item); }
        }

        public virtual decimal PercentualPartilha
        {
            // The split depends on the item's date, not on any stored value.
            get { return PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora); }
        }

        public virtual decimal ValorICMSFundoCombatePobreza
        {
            get
            {
                return CalculoService.CalcularValorImposto(Item.ValorParaCalculoBaseImposto, PercentualFundoCombatePobreza);
            }
        }

        /// <summary>
        /// Both state shares call this, so it runs again on every read of either one.
        /// </summary>
        private decimal CalcularValorDiferencialAliquota()
        {

            if (PercentualInterno <= decimal.Zero)
                return decimal.Zero;

            var formulaDifal = Item?.FormulaDifal;
            if (formulaDifal == null || HelperObject.Is<DifalPorFora>(formulaDifal))
                return CalculoService.CalcularValorImposto(Item.ValorParaCalculoBaseImposto, PercentualInterno - PercentualICMSInterestadual);

            decimal baseCalculoUFDestinatarioFundoCombatePobrezaDifalPorFora = CalculoService.CalcularValorImposto(Item.ValorParaCalculoBaseImposto, PercentualICMSInterestadual);

            // Continuing the example above, the internal-rate tax on 1073.17 less 120 is the
            // difference that gets split.
            return CalculoService.CalcularValorImposto(ValorBaseCalculoUFDestinatario, PercentualInterno) - baseCalculoUFDestinatarioFundoCombatePobrezaDifalPorFora;
        }

        public virtual decimal ValorICMSUFDestinatario
        {
            get
            {
                return CalculoService.CalcularValorImposto(
                    CalcularValorDiferencialAliquota(),
                    PercentualPartilha);
            }
        }

        /// <summary>
        /// Takes the complement of PercentualPartilha, so the two state shares cover the whole
        /// difference.
        /// </summary>
        public virtual decimal ValorICMSUFRemetente
        {
            get
            {
                return CalculoService.CalcularValorImposto(
                    CalcularValorDiferencialAliquota(),
                    new decimal(100) - PercentualPartilha);
            }
        }
        #endregion

        #region Construtores

        public PercentualTributadoSimplesNacionalInterestadualDigitado()
        {
        }

        #endregion

    }
}
