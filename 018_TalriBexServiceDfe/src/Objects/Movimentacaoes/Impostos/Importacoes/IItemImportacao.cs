/*
 * Exposes an item's import-tax amounts as read-only values: calculation base, customs expenses,
 * tax value and IOF.
 */
namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Importacoes
{
    public interface IItemImportacao
    {
        decimal ValorBaseCalculo { get; }
        decimal ValorDespesaAduaneira { get; }
        decimal Valor { get; }
        decimal ValorIof { get; }
    }
}
