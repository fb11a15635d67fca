/*
 * Sicredi issuing: SICREDI issues a self-enveloping boleto at 1, and cedente issues at 2.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public enum EnumTipoEmissaoSicredi
    {
        [Descricao("SICREDI emite (auto-envelopável)")]
        SicrediEmite = 1,
        [Descricao("Cedente emite")]
        CedenteEmite = 2
    }
}
