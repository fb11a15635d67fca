/*
 * Ailos issuing choices: cooperative issues at 1 and member issues at 2, each with a Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public enum EnumTipoEmissaoAilos
    {
        [Descricao("Cooperativa Emite")]
        CooperativaEmite = 1,
        [Descricao("Cooperado Emite")]
        CooperadoEmite = 2
    }
}
