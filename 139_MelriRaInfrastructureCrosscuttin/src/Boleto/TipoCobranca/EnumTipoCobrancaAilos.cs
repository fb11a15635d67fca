/*
 * Ailos charge type enum with a single member, ComRegistro, fixed at 1.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public enum EnumTipoCobrancaAilos
    {
        [Descricao("Cobrança Simples com Registro")]
        ComRegistro = 1
    }
}
