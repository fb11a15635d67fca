/*
 * Holds one text setting on the Texto base, created from a caller's string with a fixed label or
 * from the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ObservacaoPadrao : Texto
    {
        public ObservacaoPadrao(string valor) : base(valor, "Observação padrão para nota fiscal eletrônica")
        {
        }

        /// <summary>
        /// Passes itself to SetValorPadrao for the default.
        /// </summary>
        public ObservacaoPadrao()
        {
            SetValorPadrao(this);
        }
    }
}
