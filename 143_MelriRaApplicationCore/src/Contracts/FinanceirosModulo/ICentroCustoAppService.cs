/*
 * Declares the cost center contract: the generic search, add and update contracts for
 * CentroCustoDto plus one synchronous method returning a sequence of them.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
    public interface ICentroCustoAppService :
        IPesquisaAppService<CentroCustoDto>,
        IAdicionarAppService<CentroCustoDto>,
        IAtualizarAppService<CentroCustoDto>
    {
        IEnumerable<CentroCustoDto> ObterCentrosCusto();
    }
}
