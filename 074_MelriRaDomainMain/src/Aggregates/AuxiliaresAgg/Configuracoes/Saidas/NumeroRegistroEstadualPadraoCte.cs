/*
 * Holds one text setting on the Texto base, built from a caller's string plus a fixed label, or
 * left to the base's default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroRegistroEstadualPadraoCte : Texto
    {
        public NumeroRegistroEstadualPadraoCte(string valor) : base(valor, "Número de registro estadual")
        {
        }

        /// <summary>
        /// Passes itself to the inherited SetValorPadrao to receive the default value.
        /// </summary>
        public NumeroRegistroEstadualPadraoCte()
        {
            SetValorPadrao(this);
        }
    }
}
