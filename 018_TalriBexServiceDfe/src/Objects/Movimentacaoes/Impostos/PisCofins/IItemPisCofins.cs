/*
 * Adds per-item amounts to the PIS/COFINS rule data: the calculation base and tax, and the base
 * and tax under tax substitution.
 */
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.PisCofins
{
    public interface IItemPisCofins : IPisCofins
    {
        decimal ValorBaseCalculo { get; }
        decimal Valor { get; }
        decimal ValorBaseCalculoSubstituicaoTributaria { get;}
        decimal ValorSubstituicaoTributaria { get;}
    }
}
