/*
 * Payment specialization of the shared payment/receipt DTO. It declares its null-object subtype as
 * a known type for DataContract serialization.
 */
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    [NullGuard(ValidationFlags.Arguments)]
    [KnownType(typeof(PagamentoGestaoEmpresarialDtoNull))]
    public class PagamentoGestaoEmpresarialDto : PagamentoRecebimentoGestaoEmpresarialDto
    {
    }
}
