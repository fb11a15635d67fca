/*
 * ImpostoCte subtype that adds no state; one constructor hands the situation code to the base, the
 * other leaves the base default.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ImpostoNaoTributado : ImpostoCte
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImpostoNaoTributado(int codigoSituacaoTributaria)
            : base(codigoSituacaoTributaria)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImpostoNaoTributado()
        {
        }
    }
}
