using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Reason of a stock inventory in the fiscal files (SPED register H005, MOT_INV), written as its
    /// code.
    /// </summary>
    public enum MotivoInventarioSpedFiscal
    {
        [Descricao("No final no período")]
        FimPeriodo = 1,
        FinalPeriodo = FimPeriodo,
        FimPeriodoApuracao = FimPeriodo,

        [Descricao("Na mudança de forma de tributação da mercadoria (ICMS)")]
        MudancaDeFormaDeTributacaoDaMercadoria = 2
    }
}
