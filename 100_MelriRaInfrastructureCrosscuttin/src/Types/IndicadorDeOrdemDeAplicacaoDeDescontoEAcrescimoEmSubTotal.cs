/*
 * Marks the subtotal application order as D for Desconto or A for Acrescimo, with Desconto as the
 * zero default.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum IndicadorDeOrdemDeAplicacaoDeDescontoEAcrescimoEmSubtotal
    {
        [Descricao("D")]
        Desconto = 0,
        [Descricao("A")]
        Acrescimo = 1,
    }
}
