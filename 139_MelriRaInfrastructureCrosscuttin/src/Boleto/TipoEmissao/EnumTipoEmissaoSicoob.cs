/*
 * Sicoob issuing: Sicoob issues at 1 and beneficiary issues at 2, each with a Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public enum EnumTipoEmissaoSicoob
    {
        [Descricao("Sicoob emite")]
        SicoobEmite = 1,
        [Descricao("Beneficiário emite")]
        BeneficiarioEmite = 2
    }
}
