/*
 * Single base value; the IPI namespace's IValorBaseCalculo also carries a percentage.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public interface IValorBaseCalculo
    {
        decimal ValorBaseCalculo { get; }
    }
}
