/*
 * Holds one integer setting on the Inteiro base, built from an explicit value or from the base
 * default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class QuantidadeEstipuladaAlertar : Inteiro
    {
        /// <summary>
        /// Unlike its siblings, this constructor hands the base null where the other settings pass
        /// a label text.
        /// </summary>
        public QuantidadeEstipuladaAlertar(int valor) : base(valor, null)
        {
        }

        public QuantidadeEstipuladaAlertar()
        {
            SetValorPadrao(this);
        }
    }
}
