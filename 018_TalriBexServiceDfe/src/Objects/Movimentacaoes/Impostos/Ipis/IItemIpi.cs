/*
 * Adds the item's IPI calculation base and tax amount to the IIpi rule data.
 */
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Ipis
{
    public interface IItemIpi : IIpi
    {
        decimal ValorBaseCalculo { get; }
        decimal Valor { get; }
    }
}
