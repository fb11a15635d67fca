/*
 * Banco do Brasil charge types; the values skip 3, so an int read as 3 matches no member.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public enum EnumTipoCobrancaBancoBrasil
    {
        [Descricao("Simples")]
        Simples = 1,
        [Descricao("Vinculada/Caucionada")]
        VinculadaCaucionada = 2,
        [Descricao("Descontada")]
        Descontada = 4,
    }
}
