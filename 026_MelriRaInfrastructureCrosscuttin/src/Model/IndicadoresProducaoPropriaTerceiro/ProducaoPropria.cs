/*
 * Indicator for goods of own production: code 0, text "Produção própria", enum Ippt.Proprio.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro
{
    /// <summary>
    /// Produção própria (code 0).
    /// </summary>
    public class ProducaoPropria : IndicadorProducaoPropriaTerceiro
    {
        /// <summary>
        /// The values are fixed, so every instance is equal.
        /// </summary>
        public ProducaoPropria() : base(0, "Produção própria", Ippt.Proprio)
        {
        }
    }
}
