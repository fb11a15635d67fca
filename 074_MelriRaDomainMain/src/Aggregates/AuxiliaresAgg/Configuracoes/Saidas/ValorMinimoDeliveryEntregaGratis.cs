/*
 * Decimal setting with only a parameterless constructor, leaving value and description to the
 * base.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ValorMinimoDeliveryEntregaGratis : Tipos.Decimal
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValorMinimoDeliveryEntregaGratis()
        {

        }
    }
}
