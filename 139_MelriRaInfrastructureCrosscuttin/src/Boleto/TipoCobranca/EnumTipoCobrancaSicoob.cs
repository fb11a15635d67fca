/*
 * Sicoob charge types numbered 1 to 3, each paired with a Descricao label.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public enum EnumTipoCobrancaSicoob
    {
        [Descricao("Simples")]
        Simples = 1,
        [Descricao("Garantida Vinculada")]
        GarantidaVinculada = 2,
        [Descricao("Garantida Caucionada")]
        GarantidaDescontada = 3,
    }
}
