/*
 * Percentage-based IPI: the Valor from IValor plus the base percentage, IPI rate and base value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public interface IIPITributado : IValor
    {
        decimal PercentualBaseCalculo { get; }
        decimal PercentualIpi { get; }
        decimal ValorBaseCalculo { get; }
    }
}
