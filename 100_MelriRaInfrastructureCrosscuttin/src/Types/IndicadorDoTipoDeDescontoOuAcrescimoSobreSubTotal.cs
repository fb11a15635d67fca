/*
 * Says whether a subtotal discount or surcharge is a monetary value (V) or a percentage (P), with
 * ValorMonetario as 0.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum IndicadorDoTipoDeDescontoOuAcrescimoSobreSubtotal
    {
        [Descricao("V")]
        ValorMonetario = 0,
        [Descricao("P")]
        Percentual = 1,
    }
}
