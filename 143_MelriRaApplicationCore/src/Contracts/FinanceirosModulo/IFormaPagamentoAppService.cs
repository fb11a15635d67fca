/*
 * Declares the FormaPagamentoDto contract by reusing the generic CRUD, add, update and
 * active/inactive search interfaces, and adds one async mobile query whose result is wrapped in
 * ApiData.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Formas;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	public interface IFormaPagamentoAppService :
		ICrudAppService<FormaPagamentoDto>,
		IAdicionarAppService<FormaPagamentoDto>,
		IAtualizarAppService<FormaPagamentoDto>,
		IPesquisaAtivosAppService,
		IPesquisaInativosAppService
	{
		Task<ApiData<IEnumerable<FormaPagamentoDto>>> ObterMobile();
	}
}
