/*
 * Interstate form of the previously collected single-phase fuel rate: every value required by
 * IPercentualInterestadual is fixed at zero, and all other behaviour comes from the base class.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadual : PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormente, IPercentualInterestadual
    {
        #region IPercentualInterno

        /// <summary>
        /// The poverty-fund base and rate are always zero here, whatever item is set.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza => decimal.Zero;
        public virtual decimal PercentualFundoCombatePobreza => decimal.Zero;

        #endregion

        #region IPercentualInterestadual

        /// <summary>
        /// The destination and origin state shares, the partition and the internal rate are all
        /// constant zeros, so no interstate split is produced.
        /// </summary>
        public virtual decimal ValorBaseCalculoUFDestinatario => decimal.Zero;
        public virtual decimal PercentualICMSInterestadual => decimal.Zero;
        public virtual decimal PercentualPartilha => decimal.Zero;
        public virtual decimal ValorICMSFundoCombatePobreza => decimal.Zero;
        public virtual decimal ValorICMSUFDestinatario => decimal.Zero;
        public virtual decimal ValorICMSUFRemetente => decimal.Zero;
        public virtual decimal PercentualInterno => decimal.Zero;

        #endregion
    }
}
