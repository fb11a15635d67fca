/*
 * Extends PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveisDigitado
 * so it also satisfies IPercentualInterestadual, IPercentualInterno and
 * IPercentualFundoCombatePobreza. Every member added here returns a constant zero, and everything
 * else it has comes from the base class.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Services.MovimentacoesSer;

    public class PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveisInterestadualDigitado : PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveisDigitado, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveisInterestadualDigitado()
        {
        }

        /// <summary>
        /// Each member below is virtual and returns zero without reading the item or any other
        /// member. A subclass that overrides one of them changes only that figure and leaves the
        /// rest at zero.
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
