/*
 * Portfolio codes 1 to 4. Each carries a DescricaoAttribute text, which code can read through
 * reflection on the enum field to show a readable label.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasBanrisul
    {
        [Attribute.DescricaoAttribute("Cobrança simples")]
        CobrancaSimples = 01,

        [Attribute.DescricaoAttribute("Cobrança vinculada")]
        CobrancaVinculada = 02,

        [Attribute.DescricaoAttribute("Cobrança caucionada")]
        CobrancaCaucionada = 03,

        [Attribute.DescricaoAttribute("Cobrança descontada")]
        CobrancaDescontada = 04
    }
}
