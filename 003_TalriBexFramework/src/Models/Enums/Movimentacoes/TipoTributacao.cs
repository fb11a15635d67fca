/*
 * Tax treatments 0 to 13: ICMS variants take 0 to 6 and ISS variants 7 to 13 in the same order,
 * and IcmsTributado, at 0, is the default.
 */
namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoTributacao
    {
        IcmsTributado = 0,
        IcmsSubstituicaoTributaria1 = 1,
        IcmsSubstituicaoTributaria2 = 2,
        IcmsIsento1 = 3,
        IcmsIsento2 = 4,
        IcmsNaoTributado1 = 5,
        IcmsNaoTributado2 = 6,
        IssTributado = 7,
        IssSubstituicaoTributaria1 = 8,
        IssSubstituicaoTributaria2 = 9,
        IssIsento1 = 10,
        IssIsento2 = 11,
        IssNaoTributado1 = 12,
        IssNaoTributado2 = 13,
    }
}
