/*
 * Boolean setting derived from Boleano whose label concerns requiring a cash withdrawal once
 * accumulated cash passes a threshold.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class PontoDeSangria : Boleano
    {
        public PontoDeSangria(bool valor) : base(valor, "Exigir sangria quando o valor acumulado em dinheiro for superior à")
        {
        }
        /// <summary>
        /// Starts the flag at false when no value is given.
        /// </summary>
        public PontoDeSangria() : base(false, "Exigir sangria quando o valor acumulado em dinheiro for superior à")
        {
        }
    }
}
