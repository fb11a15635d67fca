/*
 * Boolean setting for printing the brand, stored through Boleano with a fixed label and off by
 * default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirMarca : Boleano
    {
        public ImprimirMarca(bool valor)
            : base(valor, "Imprimir a marca")
        { }

        public ImprimirMarca()
            : this(false)
        { }
    }
}
