/*
 * Yes/no setting allowing the consumer customer on an NF-e; Boleano gets the value and fixed
 * label, and building without arguments yields false.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class PermitirUsarClienteConsumidorNfe : Boleano
    {
        public PermitirUsarClienteConsumidorNfe(bool valor)
            : base(valor, "Permitir usar o cliente consumidor na NF-e")
        { }

        public PermitirUsarClienteConsumidorNfe()
            : this(false)
        { }
    }
}
