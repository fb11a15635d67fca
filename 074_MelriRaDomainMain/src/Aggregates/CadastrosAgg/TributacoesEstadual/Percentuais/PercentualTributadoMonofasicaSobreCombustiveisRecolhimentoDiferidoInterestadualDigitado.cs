/*
 * Interstate form of the entered (typed-in) deferred-collection fuel rate: its rates come from the
 * inherited entered-value class, and every IPercentualInterestadual value is a fixed zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoInterestadualDigitado : 
        PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoDigitado, IPercentualInterestadual
    {
        #region IPercentualInterno

        /// <summary>
        /// The poverty-fund base and rate stay at zero even when rates are entered for the item.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza => decimal.Zero;
        public virtual decimal PercentualFundoCombatePobreza => decimal.Zero;

        #endregion

        #region IPercentualInterestadual

        /// <summary>
        /// All destination and origin amounts, the partition and the internal rate are fixed at
        /// zero, so no interstate split is produced.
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
