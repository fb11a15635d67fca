/*
 * Adds interstate, internal-rate and poverty-fund members to
 * PercentualTributadoMonofasicaPropriaSobreCombustiveisDigitado and answers every one of them with
 * zero. The ad rem rate, value and quantity are still the stored values inherited from the base
 * class.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Services.MovimentacoesSer;

    public class PercentualTributadoMonofasicaPropriaSobreCombustiveisInterestadualDigitado : PercentualTributadoMonofasicaPropriaSobreCombustiveisDigitado, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public PercentualTributadoMonofasicaPropriaSobreCombustiveisInterestadualDigitado()
        {
        }

        /// <summary>
        /// These are fixed zeros: no destination-state or origin-state ICMS value, no partilha
        /// share, and no poverty-fund base, rate or value. A subclass must override a member to
        /// report anything else.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza => 0;

        public virtual decimal PercentualFundoCombatePobreza => 0;

        public virtual decimal ValorBaseCalculoUFDestinatario => 0;

        public virtual decimal PercentualICMSInterestadual => 0;

        public virtual decimal PercentualPartilha => 0;

        public virtual decimal ValorICMSFundoCombatePobreza => 0;

        public virtual decimal ValorICMSUFDestinatario => 0;

        public virtual decimal ValorICMSUFRemetente => 0;
        public virtual decimal PercentualInterno => 0;
    }
}
