/*
 * Non-taxed output PIS/COFINS group that holds only the CstPISCOFINS code.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    public interface IGrupoPisCofinsNt
    {
        ICSTPISCOFINS CstPISCOFINS { get; }
    }
}
