/*
 * ICMS taxpayer status codes: contributor 1, exempt 2, non-contributor 3.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types
{
    public enum IndicadorIcms
    {
        Contribuinte = 1,
        Isento = 2,
        NaoContribuinte = 3
    }
}
