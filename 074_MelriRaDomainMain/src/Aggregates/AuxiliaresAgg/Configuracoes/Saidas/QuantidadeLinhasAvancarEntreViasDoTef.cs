/*
 * Holds one integer setting on the Inteiro base, either a caller's line count with a fixed label
 * or the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class QuantidadeLinhasAvancarEntreViasDoTef : Inteiro
    {
        public QuantidadeLinhasAvancarEntreViasDoTef(int valor) : base(valor, "Número de linhas em branco entre as vias do TEF (Válido somente para impressora não fiscal)")
        {
        }

        /// <summary>
        /// Passes itself to the inherited SetValorPadrao so the base sets the default count.
        /// </summary>
        public QuantidadeLinhasAvancarEntreViasDoTef()
        {
            SetValorPadrao(this);
        }
    }
}
