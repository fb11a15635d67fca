/*
 * Boolean setting for starting a quote with the consumer customer, built on Boleano with a fixed
 * description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class IniciarOrcamentoComClienteConsumidor : Boleano
    {
        public IniciarOrcamentoComClienteConsumidor(bool valor) : base(valor, "Iniciar Orçamento com cliente consumidor") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public IniciarOrcamentoComClienteConsumidor()
        {
        }
    }
}
