/*
 * Holds one integer setting on the Inteiro base, built from an explicit count with a fixed label
 * or from the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroViasRegistroVenda : Inteiro
    {
        public NumeroViasRegistroVenda(int valor) : base(valor, "Número de vias à imprimir do Registro de venda")
        {
        }

        /// <summary>
        /// Passes itself to the inherited SetValorPadrao to apply the default.
        /// </summary>
        public NumeroViasRegistroVenda()
        {
            SetValorPadrao(this);
        }
    }
}
