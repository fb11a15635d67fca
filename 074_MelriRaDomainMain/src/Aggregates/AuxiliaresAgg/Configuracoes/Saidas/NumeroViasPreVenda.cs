/*
 * Holds one integer setting on the Inteiro base, built from an explicit count with a fixed label
 * or from the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroViasPreVenda : Inteiro
    {
        public NumeroViasPreVenda(int valor) : base(valor, "Número de vias à imprimir na pré-venda")
        {
        }

        public NumeroViasPreVenda()
        {
            SetValorPadrao(this);
        }
    }
}
