/*
 * Declares the PlanoContaDto contract from the generic search, add and update interfaces, plus
 * ObterPlanosConta, a synchronous list query.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	public interface IPlanoContaAppService :
		IPesquisaAppService<PlanoContaDto>,
		IAdicionarAppService<PlanoContaDto>,
		IAtualizarAppService<PlanoContaDto>
	{
		IEnumerable<PlanoContaDto> ObterPlanosConta();
	}
}
