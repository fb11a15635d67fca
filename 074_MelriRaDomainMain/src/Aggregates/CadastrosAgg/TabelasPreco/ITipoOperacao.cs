/*
 * Defines a price table operation as a percentage, a BaseCalculoTabelaPreco choice, and a Calcular
 * function that maps a decimal value to a decimal result.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public interface ITipoOperacao
    {
        decimal Percentual { get; }
        BaseCalculoTabelaPreco BaseCalculoTabelaPreco { get; }
        decimal Calcular(decimal valor);
    }
}
