/*
 * Per-unit IPI: the Valor from IValor plus a unit value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public interface IIPITributadoPorUnidade : IValor
    {
        decimal ValorUnidadeIpi { get; }
    }
}
