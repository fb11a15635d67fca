/*
 * Declares the interest calculation type as a ComboBox setting named "Tipo cálculo de juro"; it
 * offers only a parameterless constructor.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class TipoCalculoJuro : ComboBox
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TipoCalculoJuro() : base("Tipo cálculo de juro") { }
    }
}
