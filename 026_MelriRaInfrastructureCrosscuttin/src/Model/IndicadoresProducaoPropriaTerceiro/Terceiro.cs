/*
 * Indicator for goods from third parties: code 1, enum Ippt.Terceiros.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro
{
    /// <summary>
    /// Terceiro (code 1).
    /// </summary>
    public class Terceiro : IndicadorProducaoPropriaTerceiro
    {
        /// <summary>
        /// All three values are fixed for each instance.
        /// </summary>
        public Terceiro() : base(1, "Terceiro", Ippt.Terceiros)
        {
        }
    }
}
