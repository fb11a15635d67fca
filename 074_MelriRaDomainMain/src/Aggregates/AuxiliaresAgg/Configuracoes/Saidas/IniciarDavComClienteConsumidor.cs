/*
 * Boolean setting for starting a DAV with the consumer customer, built on Boleano with a fixed
 * description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class IniciarDavComClienteConsumidor : Boleano
    {
        public IniciarDavComClienteConsumidor(bool valor) : base(valor, "Iniciar DAV com cliente consumidor") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public IniciarDavComClienteConsumidor()
        {
        }
    }
}
