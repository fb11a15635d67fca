/*
 * Supplies the rates for interstate tax substitution under the simplified regime. The interstate
 * ICMS rate and the sharing percentage are looked up through PercentualInterestadualService from
 * the current Item. The poverty-fund and destination/sender amounts are fixed at zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualSubstituicaoTributariaSimplesNacionalInterestadual : PercentualSubstituicaoTributariaSimplesNacional, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        /// <summary>
        /// These getters return a constant zero, so they ignore the item and any stored percentage.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza { get { return 0m; }}
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }
        public virtual decimal ValorBaseCalculoUFDestinatario { get { return 0m; }}
        public virtual decimal PercentualICMSInterestadual { get { return PercentualInterestadualService.ObterPercentualInterestadual(Item); } }
        /// <summary>
        /// This dereferences Item.DataHora, so reading it before an item is set throws.
        /// </summary>
        public virtual decimal PercentualPartilha { get { return PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora); } }
        public virtual decimal ValorICMSFundoCombatePobreza { get { return 0m; } }
        public virtual decimal ValorICMSUFDestinatario { get { return 0m; } }
        public virtual decimal ValorICMSUFRemetente { get { return 0m; } }

        public PercentualSubstituicaoTributariaSimplesNacionalInterestadual()
        {
            // The poverty-fund percentage starts at zero and can only be changed by subclasses.
            PercentualFundoCombatePobreza = 0;
        }
    }
}
