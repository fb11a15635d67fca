/*
 * Declares one synchronous method that builds a BalanceteDto from a BalanceteBaseDto.
 */
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
    public interface IBalanceteAppService
    {
        BalanceteDto Obter(BalanceteBaseDto balanceteBaseDto);
    }
}
