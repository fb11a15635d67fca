/*
 * Sicoob distribution: Sicoob distributes at 1 and beneficiary distributes at 2, each with a
 * Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public enum EnumTipoDistribuicaoSicoob
    {
        [Descricao("Sicoob distribui")]
        SicoobDistribui = 1,
        [Descricao("Beneficiário distribui")]
        BeneficiarioDistribui = 2
    }
}
