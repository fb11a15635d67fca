/*
 * Interstate form of the deferred-collection single-phase fuel rate: it meets
 * IPercentualInterestadual by returning zero for every required value, and the base class supplies
 * the rest.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoInterestadual : 
        PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferido, IPercentualInterestadual
    {
        #region IPercentualInterno

        /// <summary>
        /// The poverty-fund base and rate are constant zeros and do not depend on the item.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza => decimal.Zero;
        public virtual decimal PercentualFundoCombatePobreza => decimal.Zero;

        #endregion

        #region IPercentualInterestadual

        /// <summary>
        /// Every interstate share, the partition and the internal rate are zero, so this rate never
        /// divides tax between states.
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
