/*
 * Represents the interstate form of the typed monophasic fuel percentage for tax charged earlier,
 * in which every interstate rate, base and value is fixed at zero. The constructor also resets the
 * retained ad rem rate, value and quantity that come from the base class to zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadualDigitado :
        PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteDigitado,
        IPercentualInterestadual
    {
        #region Obriatórios por conta dos governos que muda com o tempo !

        #region Pormenor diferente , mas , precisa colocar o decimal em níveis de banco de dados

        /// <summary>
        /// Each expression-bodied property here returns zero on every read and has no setter. Only
        /// an overriding subclass can supply a different value.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza => decimal.Zero;
        public virtual decimal PercentualFundoCombatePobreza => decimal.Zero;
        public virtual decimal ValorBaseCalculoUFDestinatario => decimal.Zero;

        #endregion Pormenor diferente , mas , precisa colocar o decimal em níveis de banco de dados

        public virtual decimal PercentualICMSInterestadual => decimal.Zero;
        public virtual decimal PercentualPartilha => decimal.Zero;
        public virtual decimal ValorICMSFundoCombatePobreza => decimal.Zero;
        public virtual decimal ValorICMSUFDestinatario => decimal.Zero;
        public virtual decimal ValorICMSUFRemetente => decimal.Zero;

        #endregion Obriatórios por conta dos governos que muda com o tempo !

        #region Pormenor diferente , mas , precisa colocar o decimal em níveis de banco de dados

        /// <summary>
        /// The internal rate is also a constant zero, so any split between origin and destination
        /// built on it yields zero.
        /// </summary>
        public virtual decimal PercentualInterno => decimal.Zero;

        #endregion Pormenor diferente , mas , precisa colocar o decimal em níveis de banco de dados

        /// <summary>
        /// The base constructor runs first, so these assignments replace whatever it left in the
        /// three retained fields.
        /// </summary>
        public PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteInterestadualDigitado()
        {
            PercentualAdRemRetidoAnteriormente = decimal.Zero;
            ValorAdRemRetidoAnteriormente = decimal.Zero;
            QuantidadeTributadaRetidaAnteriormente = decimal.Zero;
        }
    }
}
