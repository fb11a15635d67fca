/*
 * Declares the PredefinicaoLancamentoFinanceiroDto contract using the same seven generic bases as
 * IContaAppService. It adds ObterPredefinicaoLancamentoFinanceiro, which takes a referencia string
 * and returns the DTO synchronously.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	public interface IPredefinicaoLancamentoFinanceiroAppService :
		ICrudAppService<PredefinicaoLancamentoFinanceiroDto>,
		IAdicionarAppService<PredefinicaoLancamentoFinanceiroDto>,
		IAtualizarAppService<PredefinicaoLancamentoFinanceiroDto>,
		IPesquisaAtivosAppService,
		IPesquisaInativosAppService,
		IReferenciaAtualizarAppService<PredefinicaoLancamentoFinanceiroDto>,
		IReferenciaAppService<PredefinicaoLancamentoFinanceiroDto>
	{
		PredefinicaoLancamentoFinanceiroDto ObterPredefinicaoLancamentoFinanceiro(string referencia);
	}
}
