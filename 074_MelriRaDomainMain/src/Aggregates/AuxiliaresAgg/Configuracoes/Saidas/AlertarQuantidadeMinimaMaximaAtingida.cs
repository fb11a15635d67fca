/*
 * Boolean setting for alerting the user when a product's minimum or maximum quantity is reached,
 * built on Boleano.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class AlertarQuantidadeMinimaMaximaAtingida : Boleano
    {
        /// <summary>
        /// The flag is passed unchanged, paired with this description.
        /// </summary>
        public AlertarQuantidadeMinimaMaximaAtingida(bool valor) : base(valor, "Alertar usuário quando a quantidade mínima/máxima do produto for atingida") { }

        public AlertarQuantidadeMinimaMaximaAtingida() {}

    }
}
