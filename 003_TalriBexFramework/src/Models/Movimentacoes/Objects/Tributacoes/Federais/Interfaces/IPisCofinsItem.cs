/*
 * Declares two read-only contracts for federal tax items. IIpiItem has a base and a value, and
 * IPisCofinsItem adds the St base and value.
 */
namespace TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais.Interfaces
{
    public interface IIpiItem
    {
        decimal ValorBaseCalculo { get; }
        decimal Valor { get; }
    }

    public interface IPisCofinsItem
    {
        decimal ValorBaseCalculo { get; }
        decimal Valor { get; }

        decimal ValorBaseCalculoSt { get; }
        decimal ValorSt { get; }
    }
}
