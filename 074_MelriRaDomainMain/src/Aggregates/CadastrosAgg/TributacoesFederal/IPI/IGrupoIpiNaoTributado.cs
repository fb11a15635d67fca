/*
 * IPI group that carries only the CstIPI code and no amounts.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public interface IGrupoIpiNaoTributado
    {
        ICSTIPI CstIPI { get; }
    }
}
