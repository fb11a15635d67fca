/*
 * Holds the boolean setting for whether the store is a restaurant. Both constructors share one
 * label, and the parameterless one starts at false.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class IsRestaurante : Boleano
    {
        public IsRestaurante(bool valor) : base(valor, "Loja é restaurante")
        {
        }

        public IsRestaurante() : base(false, "Loja é restaurante")
        {
        }
    }
}
