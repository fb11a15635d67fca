/*
 * Output-side settings: whether PIS/COFINS is subtracted from the net total, and the
 * TipoRetencaoPisCofins.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public interface IAbaterValorPisCofins
    {
        bool AbaterValorPisCofinsDoTotalLiquido { get; }
        TipoRetencaoPisCofins TipoRetencaoPisCofins { get; }
    }
}
