/*
 * Holds a monthly interest percentage as a setting named "Percentual de juros mensal". Decimal
 * here is the Tipos class, not System.Decimal, since this file has no using System.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class PercentualJuro : Decimal
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualJuro(decimal valor) : base(valor, "Percentual de juros mensal") { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualJuro() : base("Percentual de juros mensal") { }
    }
}
