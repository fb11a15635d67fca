/*
 * Exposes only a NaturezaReceita, the same member that the ST NaturezaReceita contract declares
 * directly.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.NaturezasReceita;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public interface IPisCofinsNaturezaReceita
    {
        NaturezaReceita NaturezaReceita { get; }
    }
}
