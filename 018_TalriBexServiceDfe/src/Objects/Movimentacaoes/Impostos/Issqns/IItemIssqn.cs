/*
 * Adds the item's ISSQN calculation base and tax amount to the IIssqn municipal rule data.
 */
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesMunicipais;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Issqns
{
    public interface IItemIssqn : IIssqn
    {
        decimal ValorBaseCalculo { get; }
        decimal Valor { get; }
    }
}
