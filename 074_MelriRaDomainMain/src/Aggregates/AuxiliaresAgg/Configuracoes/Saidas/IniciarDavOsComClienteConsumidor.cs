/*
 * Boolean setting for starting a DAV-OS with the consumer customer, built on Boleano with a fixed
 * description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class IniciarDavOsComClienteConsumidor : Boleano
    {
        public IniciarDavOsComClienteConsumidor(bool valor) : base(valor, "Iniciar DAV-OS com cliente consumidor") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public IniciarDavOsComClienteConsumidor()
        {
        }
    }
}
