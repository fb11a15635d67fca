/*
 * Pairs an account type's description with the summed value of its principal lines, as produced by
 * Balancete's totals.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes
{
    public class TotalizacaoItem
    {
        private readonly string tipo;
        private readonly decimal valor;

        public TotalizacaoItem(string tipo, decimal valor)
        {
            this.tipo = tipo;
            this.valor = valor;
        }

        public virtual string Tipo => tipo;

        public virtual decimal Valor => valor;

        /// <summary>
        /// Leaves Tipo null and Valor zero.
        /// </summary>
        public TotalizacaoItem() { }
    }

}
