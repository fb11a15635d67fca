/*
 * Holds a penalty percentage as a Tipos Decimal setting named "Percentual de multa"; the
 * constructor takes a plain decimal value and passes it to that base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class PercentualMulta : Decimal
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualMulta(decimal valor) : base(valor, "Percentual de multa") { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualMulta() : base("Percentual de multa") { }
    }
}
