/*
 * Single read-only Valor, shared by the IPI and PIS/COFINS value contracts.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public interface IValor
    {
        decimal Valor { get; }
    }
}
