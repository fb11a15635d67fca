/*
 * Caixa charge types at 1, 3 and 4, with 2 unassigned; renumbering a member changes what an int
 * cast resolves to.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public enum EnumTipoCobrancaCaixa
    {
        [Descricao("Cobrança Simples")]
        CobrancaSimples = 1,
        [Descricao("Cobrança Caucionada")]
        CobrancaCaucionada = 3,
        [Descricao("Cobrança Descontada")]
        CobrancaDescontada = 4
    }
}
