/*
 * Holds the boolean setting for printing automatically when orders are confirmed. Both
 * constructors use the same label, and the parameterless one defaults the value to false.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class ImprimirAoConfirmar : Boleano
    {
        public ImprimirAoConfirmar(bool valor) : base(valor, "Imprimir automaticamente ao confirmar pedidos")
        {
        }

        public ImprimirAoConfirmar() : base(false, "Imprimir automaticamente ao confirmar pedidos")
        {
        }
    }
}
