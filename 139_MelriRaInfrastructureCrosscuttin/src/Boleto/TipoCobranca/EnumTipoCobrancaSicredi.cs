/*
 * Sicredi charge types: registered at 1 and unregistered at 3, with 2 unassigned.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public enum EnumTipoCobrancaSicredi
    {
        [Descricao("Com registro")]
        ComRegistro = 1,
        [Descricao("Sem registro")]
        SemRegistro = 3
    }
}
