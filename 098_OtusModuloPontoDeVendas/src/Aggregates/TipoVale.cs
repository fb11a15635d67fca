/*
 * Voucher kinds, each with a display description and a code. ValeConvenio and ValeGas both carry
 * code 99, so a code cannot be mapped back to a single member. Values 0 to 5 are set explicitly.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public enum TipoVale
    {
        [DescricaoAttribute("Vale Alimentação")]
        [CodigoAttribute("10")]
        ValeAlimentacao = 0,

        [DescricaoAttribute("Vale Refeição")]
        [CodigoAttribute("11")]
        ValeRefeicao = 1,

        [DescricaoAttribute("Vale Presente")]
        [CodigoAttribute("12")]
        ValePresente = 2,

        [DescricaoAttribute("Vale Combustível")]
        [CodigoAttribute("13")]
        ValeCombustivel = 3,

        [DescricaoAttribute("Vale Convênio")]
        [CodigoAttribute("99")]
        ValeConvenio = 4,

        [DescricaoAttribute("Gás do Povo")]
        [CodigoAttribute("99")]
        ValeGas = 5
    }
}
