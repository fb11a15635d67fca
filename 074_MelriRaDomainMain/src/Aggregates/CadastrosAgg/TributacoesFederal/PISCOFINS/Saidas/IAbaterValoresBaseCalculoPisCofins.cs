/*
 * The ICMS deduction flag is a plain bool, but the freight flag is bool?, so null is a third state
 * that callers must handle.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public interface IAbaterValoresBaseCalculoPisCofins
    {
        bool AbaterIcmsBaseCalculoPisCofins { get; }
        bool? AbaterFreteBaseCalculoPisCofins { get; }
    }
}
