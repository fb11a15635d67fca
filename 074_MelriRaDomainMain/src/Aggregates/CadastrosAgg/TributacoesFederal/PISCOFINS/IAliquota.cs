/*
 * One read-only Percentual, shared by the PIS/COFINS tributado and ST contracts.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public interface IAliquota
    {
        decimal Percentual { get; }
    }
}
