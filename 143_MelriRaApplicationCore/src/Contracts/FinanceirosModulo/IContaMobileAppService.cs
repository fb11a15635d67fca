/*
 * Declares the mobile-facing account queries. Every result is wrapped in ApiData, and all of them
 * except ObterFluxoCaixa return a Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
	// The bank account of Mobiles, not the table account of Cadastros.Mobile.
	using ContaMobileDto = MelriRa.Application.Main.Dto.Mobiles.ContaMobileDto;

	public interface IContaMobileAppService
	{
		Task<ApiData<IEnumerable<ContaMobileDto>>> Obter();
		Task<ApiData<IEnumerable<ContaMobileDto>>> ObterContas(string empresaReferencia);
		/// <summary>
		/// Dates arrive here as strings, not DateTime, so any parsing and format rules belong to
		/// the implementation.
		/// </summary>
		Task<ApiData<IEnumerable<ContaMovimentacaoMobileDto>>> ObterMovimentosConta(string dataInicial, string dataFinal, string empresaReferencia);
		ApiData<IEnumerable<FluxoCaixaMobileDto>> ObterFluxoCaixa(string dataInicial, string dataFinal,string contaReferencia, string empresaReferencia);
	}
}
