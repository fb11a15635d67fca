/*
 * Base value and percentage pair in the IPI namespace; the reform namespace has an interface of
 * the same name without PercentualBaseCalculo.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public interface IValorBaseCalculo
    {
        decimal ValorBaseCalculo { get; }
        decimal PercentualBaseCalculo { get; }
    }
}
